using UnityEngine;
namespace Assets.Code.Camaras
{
    public class ControlTravelling : MonoBehaviour
    {

        //Clase usada para contener la información necesaria para la posicion de la camara durante el travelling
        public float tiempoEspera;
        public float velocidadMovimiento;
        public float distanciaParado;
        public float anguloRotacionParado;
        public float distanciaMovimiento;
        public float anguloRotacionMovimento;

    }
}
