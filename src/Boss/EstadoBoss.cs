namespace Assets.Code.Boss
{
    /// <summary>
    /// Boss states for NPCController.setEstadoBoss (PatrolState: 0 intro, 1 normal).
    /// </summary>
    public static class EstadoBoss
    {
        public const int VIGILANCIA = 1;
    }
}
