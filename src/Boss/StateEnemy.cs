using UnityEngine;

namespace Assets.Code.Boss
{
    /// <summary>
    /// Holds the boss's energy and status flags. Energy is kept between 0 and 100 by quitarEnergia
    /// and restaurarEnergia, but setEnergia does no clamping.
    /// </summary>
    public class StateEnemy : MonoBehaviour
    {

        //Energía del enemigo.
        private float energia;

        //Determina si el enemigo está muriendo (hace la animación de morir).
        private bool muriendo;

        //Determina si el enemigo está muerto.
        private bool death;

        //Determina si el enemigo está marcado como para eliminar (como el método Destroy(), pero lo marca de tal manera que
        //deja de interactuar con el mundo y no interfiere en el progreso del juego (como dar puntos))
        private bool desactivado;

        //Determina si le está afectando la quemadura de bola de fuego.
        private bool burning;

        //Indica si le pueden robar bolas de energia.
        private bool puedenCogerBolasEnergia;

        //Indica el número de bolas que le han robado.
        private byte numeroDeBolasRobadas;

        //Impactó golpe directo con el mazo en vertical.
        private bool impactoGolpeMazoVertical;


        // Use this for initialization
        void Start()
        {
            //Energía máxima.
            energia = 100f;
            //El enemigo no está muerto.
            death = false;
            //El enemigo no está muriendo.
            muriendo = false;
            //El enemigo no está quemándose.
            burning = false;
            //Se pueden obtener bollas de energía.
            puedenCogerBolasEnergia = true;
            //No se han obtenido ninguna bola de energía.
            numeroDeBolasRobadas = 0;
            //No se ha impactado con el mazo en vertical.
            impactoGolpeMazoVertical = false;
        }

        // Update is called once per frame
        void Update()
        {




        }

        /// <summary>
        /// Establce la energía.
        /// </summary>
        /// <param name="e">Energía.</param>
        public void setEnergia(float e)
        {
            energia = e;
        }

        /// <summary>
        /// Obtiene la energía del enemigo.
        /// </summary>
        /// <returns>Energía del enemigo.</returns>
        public float getEnergia()
        {
            return energia;
        }

        /// <summary>
        /// quita energía de una cantidad determinada.
        /// </summary>
        /// <param name="cantidad">Cantidad.</param>

        public void quitarEnergia(float cantidad)
        {

            // Negative amounts would raise energy here without the 100 cap.
            energia -= cantidad;
            //Sino hay energia a 0.
            if (energia <= 0 )
            {
                energia = 0;
            }
        }

        /// <summary>
        /// Restaura una cantidad de energía.
        /// </summary>
        /// <param name="cantidad">COantidad de energía a restaurar.</param>
        public void restaurarEnergia(float cantidad)
        {
            energia += cantidad;
            //Su energía no puede superar los 100.
            if (energia > 100)
            {
                energia = 100;
            }
        }

        /// <summary>
        /// Comprueba si el enemigo está muerto.
        /// </summary>
        /// <returns>Muerto o no.</returns>
        public bool estaMuerto()
        {
            return death;
        }

        /// <summary>
        /// Establece si el enemigo está muerto o no.
        /// </summary>
        /// <param name="d">Muerto o no.</param>
        public void setEstaMuerto(bool d)
        {
            death = d;
        }

        /// <summary>
        /// Determina si el enemigo está muriendo.
        /// </summary>
        /// <returns>Está muriendo.</returns>
        public bool estaMuriendo()
        {
            return muriendo;
        }

        /// <summary>
        /// Establece si el enemigo está muriendo y hace la animación de muerte.
        /// </summary>
        /// <param name="m">Está muriendo o no.</param>
        public void setEstaMuriendo(bool m)
        {
            muriendo = m;
        }

        /// <summary>
        /// Determina sie el enemigo está desactivado.
        /// </summary>
        /// <returns>Enemigo desactivado o no.</returns>
        public bool estaDesactivado()
        {
            return desactivado;
        }

        /// <summary>
        /// Establece si el enemigo está desactivado.
        /// </summary>
        /// <param name="d">Desactivado o no.</param>
        public void setEstaDesactivado(bool d)
        {
            desactivado = d;
        }

        /// <summary>
        /// Determina si el enemigo está quemandose.
        /// </summary>
        /// <returns>Quemandose o no.</returns>
        public bool isBurning()
        {
            return burning;
        }

        /// <summary>
        /// Establece si está quemandose o no.
        /// </summary>
        /// <param name="b">Quemandose o no.</param>
        public void setBurning(bool b)
        {
            burning = b;
        }

        /// <summary>
        /// Establece si el enemigo permite que le quiten bolas de energía.
        /// </summary>
        /// <param name="p">Cogible o no.</param>
        public void setPuedenCogerBolasEnergia(bool p)
        {
            puedenCogerBolasEnergia = p;
        }

        /// <summary>
        /// Obtiene si el enemigo permite que le puedan robar bolas de energía.
        /// </summary>
        /// <returns>Cogible o no.</returns>
        public bool getPuedenCogerBolasEnergia()
        {
            return puedenCogerBolasEnergia;
        }

        /// <summary>
        /// Incrementa en uno el número de bolas robadas.
        /// </summary>
        public void incNumeroDeBolasRobadas()
        {
            // The count is a byte, so a 256th increment wraps it back to 0.
            numeroDeBolasRobadas++;
        }

        /// <summary>
        /// Obtiene el número de bolas robadas al enemigo.
        /// </summary>
        /// <returns>Número de bolas robadas.</returns>
        public byte getNumeroDeBolasRobadas()
        {
            return numeroDeBolasRobadas;
        }

        /// <summary>
        /// Establece si se ha impactado con el mazo en vertical el enemigo.
        /// </summary>
        /// <param name="impact">impacto o no con el mazo.</param>
        public void setImpactoGolpeMazoVertical(bool impact)
        {
            impactoGolpeMazoVertical = impact;
        }

        /// <summary>
        /// Comprueba si se ha impactado con el mazo en vertical el enemigo.
        /// </summary>
        /// <returns>impacto o no con el mazo.</returns>
        public bool getImpactoGolpeMazoVertical()
        {
            return impactoGolpeMazoVertical;
        }
    }
}
