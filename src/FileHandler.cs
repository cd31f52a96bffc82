using System.IO;

/// <summary>
/// Reads and writes whole files (the saved avatar picture).
/// </summary>
public static class FileHandler
{
    public static bool isExist(string path)
    {
        return File.Exists(path);
    }

    public static byte[] readBytes(string path)
    {
        return File.ReadAllBytes(path);
    }

    public static void writeBytes(string path, byte[] bytes)
    {
        File.WriteAllBytes(path, bytes);
    }
}
