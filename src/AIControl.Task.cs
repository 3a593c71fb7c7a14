public partial class AIControl
{
    /// <summary>
    /// This field is private, yet every part of the partial AIControl class can use it.
    /// </summary>
    private TaskIndex currentTask;
}
