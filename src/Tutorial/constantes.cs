using UnityEngine;

namespace Assets.Code.Tutorial
{
    /// <summary>
    /// Tutorial steps in order; None is the default, so new steps belong at the end.
    /// </summary>
    public enum TipoAccion
    {
        None,
        Accion1,
        Accion2,
        Accion3,
        Accion4,
        Accion5,
        Accion6,
        Accion7,
        Accion8,
        Accion9,
        Accion10,
        Accion11,
        Accion12,
        Accion13,
        Accion14,
        Accion15,
        Accion16,
        Accion17,
        Accion18,
        Accion19,
        Accion20
    }

    /// <summary>
    /// None is the default value, meaning no arrow type.
    /// </summary>
    public enum TipoFlecha
    {
        None,
        Tipo1,
        Tipo2,
        Tipo3
    }

    /// <summary>
    /// Indexes of the player cameras in gameCameras.
    /// </summary>
    public enum CamaraDelJuego
    {
        NormalCamera1 = 1,
        NormalCamera2,
        NormalCamera3
    }

    /// <summary>
    /// Item slots, 0 to 3.
    /// </summary>
    public enum Ranuras
    {
        SlotBoton0,
        SlotBoton1,
        SlotBoton2,
        SlotBoton3
    }

    /// <summary>
    /// Player ids, 1 to 3, as playerVisto returns them.
    /// </summary>
    public enum PlayerActivo
    {
        Player1 = 1,
        Player2,
        Player3
    }

}
