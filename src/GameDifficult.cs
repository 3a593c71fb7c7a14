/// <summary>
/// Also the AI level: ConfigAIRecord.diffcult holds these values.
/// </summary>
public enum GameDifficult
{
    EASY,
    NORMAL,
    HARD
}
