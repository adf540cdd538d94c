namespace PathExtension
{
    /// <summary>
    /// Resources paths of the game's sounds and prefabs.
    /// </summary>
    public static class PathE
    {
        public static string toSoundPath(string name)
        {
            return "Sound/" + name;
        }

        public static string toPrefabPath(string name)
        {
            return "Prefab/" + name;
        }
    }
}
