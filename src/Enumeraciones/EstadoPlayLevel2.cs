namespace Assets.Code.Enumeraciones
{
    /// <summary>
    /// Level 2 states for GameData.setEstadoLevel2.
    /// </summary>
    public static class EstadoPlayLevel2
    {
        public const byte INICIAL = 0;
    }
}
