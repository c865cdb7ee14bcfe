/*
 * Game situations as an enum; None is 0, the default, and Menu follows.
 */
using UnityEngine;

namespace Assets.Code.Sonido
{
    public enum situacionJuego
    {
        None,
        Menu,
        Level1,
        Level2,
        LevelTutorial,
        PantallaWin,
        PantallaLost,
        TravellingLevel1,
        TravellingLevel2
    }
}
