/*
 * Base for player data sources: keeps the owning PlayerDataManager for subclasses and requires
 * each one to expose its current Snapshot.
 */
using ALLATRO.Sdk.Services.Interfaces;
namespace ALLATRO.Sdk.Services.PlayerData
{
    public abstract class DataController
    {
        protected PlayerDataManager manager;

        public abstract Snapshot GetSnapshot();

        public DataController(PlayerDataManager manager)
        {
            this.manager = manager;
        }
    }
}
