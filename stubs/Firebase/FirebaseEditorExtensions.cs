// Stand-in for Firebase.Unity.Editor: the database URL an app names (the stand-in database is a file, see
// FirebaseDatabase).
namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string databaseUrl)
        {
            app.databaseUrl = databaseUrl;
        }
    }
}
