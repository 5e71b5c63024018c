/// <summary>
/// Values shared between scenes for the running session: the chosen level and mission and the
/// current level's enemy counts.
/// </summary>
public static class Constants
{
    public static int selectedLevel = 1;
    public static int selectedMission = 1;
    public static int totalEnemies, enemiesKilled;
    public static int totalEnemyCopters, enemyCoptersKilled;
    public static bool levelComplete;
}
