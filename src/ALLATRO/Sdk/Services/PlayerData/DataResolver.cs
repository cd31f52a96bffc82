/*
 * Decides which player data snapshot wins after a server load. It compares local and remote
 * versions and asks PlayerDataManager whether local data has unsaved changes. A true result means
 * the chosen snapshot, which may be null, can be applied. A false result means a conflict that the
 * caller must hand to the game.
 */
using ALLATRO.Sdk.Services.Interfaces;

namespace ALLATRO.Sdk.Services.PlayerData
{
    public class DataResolver
    {
        private PlayerDataManager manager;

        public DataResolver(PlayerDataManager manager)
        {
            this.manager = manager;
        }

        public bool ResolveData(Snapshot localSnapshot, Snapshot remoteSnapshot, out Snapshot selectedSnapshot)
        {
            if (remoteSnapshot != null)
            {
                if (localSnapshot != null)
                {
                    // Local wins only when its version is strictly higher, for example local 5
                    // against remote 4. Equal versions fall through to the change check.
                    if (localSnapshot.version > remoteSnapshot.version)
                    {
                        selectedSnapshot = localSnapshot;
                        return true;
                    }

                    // in case local data not changed
                    if (!manager.IsLocalDataChanged())
                    {
                        selectedSnapshot = remoteSnapshot;
                        return true;
                    }

                    // in case remote version not changed but local data changed 
                    // this mean remote data is out date 
                    selectedSnapshot = null;
                    return false;
                }
                else
                {
                    // With no local snapshot, the server copy is taken whatever its version.
                    selectedSnapshot = remoteSnapshot;
                    return true;
                }
            }
            else
            {
                if (localSnapshot != null)
                {
                    selectedSnapshot = localSnapshot;
                    return true;
                }
                else
                {
                    // With neither snapshot, success is still reported with a null selection.
                    selectedSnapshot = null;
                    return true;
                }
            }
        }
    }
}
