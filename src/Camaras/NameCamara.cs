namespace Assets.Code.Camaras
{
    /// <summary>
    /// Indexes of the player cameras in gameCameras, as ints for switchCamera.
    /// </summary>
    public static class NameCamara
    {
        public const int PlayerCam = 1;
        public const int Player2Cam = 2;
        public const int Player3Cam = 3;
    }
}
