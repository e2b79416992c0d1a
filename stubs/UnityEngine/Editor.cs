// A stand-in for Unity's editor API (UnityEditor), not Unity: only the members that src/ calls.
using System;
using System.IO;
using System.Linq;

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MenuItem : Attribute
    {
        public string menuItem;
        public MenuItem(string itemName) { menuItem = itemName; }
    }

    public static class AssetDatabase
    {
        // Names the object after its file and writes its type and public fields as text at path,
        // relative to the working folder.
        public static void CreateAsset(UnityEngine.Object asset, string path)
        {
            asset.name = Path.GetFileNameWithoutExtension(path);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, asset.GetType().GetFields().Where(f => !f.IsStatic)
                .Select(f => f.Name + ": " + f.GetValue(asset)).Prepend("type: " + asset.GetType().Name));
        }

        // The path itself when no file is there, else the first free one with " 1", " 2" and so on
        // after the name.
        public static string GenerateUniqueAssetPath(string path)
        {
            string free = path;
            for (int number = 1; File.Exists(free); number++)
            {
                free = Path.ChangeExtension(path, null) + " " + number + Path.GetExtension(path);
            }
            return free;
        }

        // CreateAsset has already written the file: nothing is left unsaved.
        public static void SaveAssets() { }
    }

    public static class EditorUtility
    {
        // There is no project window here.
        public static void FocusProjectWindow() { }
    }

    public static class Selection
    {
        public static UnityEngine.Object activeObject;
    }
}
