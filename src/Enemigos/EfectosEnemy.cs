/*
 * Chooses the prefab this enemy will drop as a gift. On Start, tipoItemRegalo selects one of seven
 * random pools, and each pool draws one item uniformly from a fixed subset of the six item
 * references. The choice is only stored in itemRegalo; no object is spawned here. The effect
 * references are plain inspector slots for other components.
 */
using UnityEngine;
using Assets.Code.Otros;

namespace Assets.Code.Enemigos
{
    public class EfectosEnemy : MonoBehaviour
    {
        /// <summary>
        /// Any value other than the seven Aleatorio ones matches no branch in Start, so itemRegalo
        /// keeps the prefab set in the inspector.
        /// </summary>
        public tipoItem tipoItemRegalo;

        /// <summary>
        /// Public result of the draw, read after Start; it stays null if the drawn slot was left
        /// unassigned.
        /// </summary>
        public GameObject itemRegalo;

        //Elementos de los items regalo
        public GameObject itemBombaGas;
        public GameObject itemQueso;
        public GameObject itemBottle;
        public GameObject itemMunition1;
        public GameObject itemCarpetBomb;
        public GameObject itemTorreta;

        //Efectos del enemigo
        public GameObject efectoGrieta;  //efectoGrieta
        public GameObject efectoSplashWater; //prefsChaSpashWater
        public GameObject efectoEstelaWater; //prefEstWater
        public GameObject espirituEnemigo;
        public GameObject efectoDesaparicionEnemigo;
        public GameObject efectoSignoExclamacion;
        public GameObject efectoPolvoDisparo;
        public GameObject efectoRastroRun;

        // Use this for initialization
        void Start()
        {
            if (tipoItemRegalo == tipoItem.Aleatorio0)
            {
                instanciarItemAleatorio0();
            }
            else if (tipoItemRegalo == tipoItem.Aleatorio1)
            {
                instanciarItemAleatorio1();
            }
            else if (tipoItemRegalo == tipoItem.Aleatorio2)
            {
                instanciarItemAleatorio2();
            }
            else if (tipoItemRegalo == tipoItem.Aleatorio3)
            {
                instanciarItemAleatorio3();
            }
            else if (tipoItemRegalo == tipoItem.Aleatorio12)
            {
                instanciarItemAleatorio12();
            }
            else if (tipoItemRegalo == tipoItem.Aleatorio13)
            {
                instanciarItemAleatorio13();
            }
            else if (tipoItemRegalo == tipoItem.Aleatorio23)
            {
                instanciarItemAleatorio23();
            }
        }




        private void instanciarItemAleatorio0()
        {
            // The integer Random.Range excludes its upper bound, so this draws 1 to 6, each with
            // probability 1/6, covering all six items.
            int auxiliar_1 = Random.Range(1, 7);

            switch (auxiliar_1)
            {
                case 1:
                    itemRegalo = itemBombaGas;
                    break;
                case 2:
                    itemRegalo = itemQueso;
                    break;
                case 3:
                    itemRegalo = itemBottle;
                    break;
                case 4:
                    itemRegalo = itemMunition1;
                    break;
                case 5:
                    itemRegalo = itemCarpetBomb;
                    break;
                case 6:
                    itemRegalo = itemTorreta;
                    break;
            }
        }
        private void instanciarItemAleatorio1()
        {
            // Draws 1 to 3, giving gas bomb, cheese or bottle, each 1/3.
            int auxiliar_1 = Random.Range(1, 4);

            switch (auxiliar_1)
            {
                case 1:
                    itemRegalo = itemBombaGas;
                    break;
                case 2:
                    itemRegalo = itemQueso;
                    break;
                case 3:
                    itemRegalo = itemBottle;
                    break;
            }
        }
        private void instanciarItemAleatorio2()
        {
            // Draws 1 or 2, giving bottle or carpet bomb, each 1/2.
            int auxiliar_1 = Random.Range(1, 3);

            switch (auxiliar_1)
            {
                case 1:
                    itemRegalo = itemBottle;
                    break;
                case 2:
                    itemRegalo = itemCarpetBomb;
                    break;
            }
        }
        private void instanciarItemAleatorio3()
        {
            // Draws 1 to 3, giving bottle, munition or turret, each 1/3.
            int auxiliar_1 = Random.Range(1, 4);

            switch (auxiliar_1)
            {
                case 1:
                    itemRegalo = itemBottle;
                    break;
                case 2:
                    itemRegalo = itemMunition1;
                    break;
                case 3:
                    itemRegalo = itemTorreta;
                    break;
            }
        }
        private void instanciarItemAleatorio12()
        {
            // Draws 1 to 4, giving gas bomb, cheese, bottle or carpet bomb, each 1/4.
            int auxiliar_1 = Random.Range(1, 5);

            switch (auxiliar_1)
            {
                case 1:
                    itemRegalo = itemBombaGas;
                    break;

                case 2:
                    itemRegalo = itemQueso;
                    break;

                case 3:
                    itemRegalo = itemBottle;
                    break;

                case 4:
                    itemRegalo = itemCarpetBomb;
                    break;
            }
        }
        private void instanciarItemAleatorio13()
        {
            // Draws 1 to 5, giving gas bomb, cheese, bottle, munition or turret, each 1/5.
            int auxiliar_1 = Random.Range(1, 6);

            switch (auxiliar_1)
            {
                case 1:
                    itemRegalo = itemBombaGas;
                    break;
                case 2:
                    itemRegalo = itemQueso;
                    break;
                case 3:
                    itemRegalo = itemBottle;
                    break;
                case 4:
                    itemRegalo = itemMunition1;
                    break;
                case 5:
                    itemRegalo = itemTorreta;
                    break;
            }
        }
        private void instanciarItemAleatorio23()
        {
            // Draws 1 to 4, giving bottle, munition, carpet bomb or turret, each 1/4.
            int auxiliar_1 = Random.Range(1, 5);

            switch (auxiliar_1)
            {
                case 1:
                    itemRegalo = itemBottle;
                    break;
                case 2:
                    itemRegalo = itemMunition1;
                    break;
                case 3:
                    itemRegalo = itemCarpetBomb;
                    break;
                case 4:
                    itemRegalo = itemTorreta;
                    break;
            }
        }
    }
}
