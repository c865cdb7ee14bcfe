/*
 * Enums for trap states; each starts at 0 with its first member, bajando or apagado.
 */
using UnityEngine;

namespace Assets.Code.Otros.Trampas
{
    enum estadoPuas
    {
        bajando,
        subiendo,
        reposo
    }

    enum estadoFuego
    {
        apagado,
        encendido
    }

    enum estadoGas
    {
        apagado,
        encendido
    }
}
