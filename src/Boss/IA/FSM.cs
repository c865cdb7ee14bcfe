using UnityEngine;

namespace Assets.Code.Boss.IA
{
/// <summary>
/// Clase FSM. Base de las maquinas de estados del boss y de los enemigos: el motor llama a
/// Start, Update y FixedUpdate, que pasan a Initialize, FSMUpdate y FSMFixedUpdate.
/// </summary>
public class FSM : MonoBehaviour
{
    //Player al que sigue el NPC
    protected Transform playerTransform;

    //Players por su numero de tag (1 a 3); el indice 0 no se usa
    protected Transform[] tPlayerTransform = new Transform[4];

    //Punto desde el que salen los disparos
    protected Transform bulletSpawnPoint;

    //Tiempo acumulado y tiempo entre disparos, en segundos
    protected float elapsedTime;
    protected float shootRate;

    protected virtual void Initialize() { }
    protected virtual void FSMUpdate() { }
    protected virtual void FSMFixedUpdate() { }

    void Start()
    {
        Initialize();
    }

    void Update()
    {
        FSMUpdate();
    }

    void FixedUpdate()
    {
        FSMFixedUpdate();
    }
}
}
