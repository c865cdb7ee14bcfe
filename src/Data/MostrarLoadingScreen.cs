namespace Assets.Code.Data
{
    /// <summary>
    /// The loading text box that GameData creates; nothing reads it.
    /// </summary>
    public class MostrarLoadingScreen
    {
    }
}
