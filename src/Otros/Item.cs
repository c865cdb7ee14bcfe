/*
 * Makes a pickup object spin and hands it to a player who touches it, choosing the item type by
 * comparing the string id from Identidad. Start reads the three players' slot layouts from the
 * GameManager's GameData. OnTriggerEnter reacts only to colliders tagged Player1, Player2 or
 * Player3 and sends the player to one handler for this id. Most handlers first check that the
 * player's slot layout includes the item, then a capacity or state limit. They then spawn the
 * pickup effect (usually with sound), destroy this object and credit the player's StatePlayer.
 * Flags set from outside can stop the cheese, trap and carpet bomb from spinning, and can block
 * cheese pickup.
 */
using Assets.Code.Characters;
using Assets.Code.Data;
using Assets.Code.Sonido;
using UnityEngine;

namespace Assets.Code.Otros
{
    public class Item : MonoBehaviour
    {
        public GameObject efectPickUp;
        /// <summary>
        /// Checked only in OnTriggerEnter; recogerQueso itself does not look at it when it is
        /// called directly.
        /// </summary>
        private bool sePuedeCogerQueso;
        /// <summary>
        /// The three rotation flags only affect spinning of their own id in Update;
        /// recogerCarpetBomb also reads the carpet bomb flag.
        /// </summary>
        private bool rotarQueso;
        private bool rotarTrampa;
        private bool rotarCarpetBomb;

        /// <summary>
        /// Per-player slot layouts, indexed by player tag in every handler that checks slots.
        /// </summary>
        private tipoItem[] tSlotsP1;
        private tipoItem[] tSlotsP2;
        private tipoItem[] tSlotsP3;
        /// <summary>
        /// Awake runs when the object is instantiated, so a setter called right after Instantiate
        /// is not overwritten by these defaults.
        /// </summary>
        private void Awake()
        {
            sePuedeCogerQueso = true;
            rotarQueso = true;
            rotarTrampa = true;
            rotarCarpetBomb = true;
        }

        void Start()
        {
            tSlotsP1 = GameObject.Find("GameManager").GetComponent<GameData>().tSlotsP1;
            tSlotsP2 = GameObject.Find("GameManager").GetComponent<GameData>().tSlotsP2;
            tSlotsP3 = GameObject.Find("GameManager").GetComponent<GameData>().tSlotsP3;
         
        }

        void Update()
        {

            // Each matching id spins 100 degrees per second around its local up axis; ItemDisfraz
            // has no branch here, so it stays still.
            if (gameObject.GetComponent<Identidad>().getId().Equals("ItemBottle"))
            {
                gameObject.gameObject.transform.Rotate(Vector3.up * 100 * Time.deltaTime);
            }

            if (gameObject.GetComponent<Identidad>().getId().Equals("ItemMunition1"))
            {
                gameObject.gameObject.transform.Rotate(Vector3.up * 100 * Time.deltaTime);
            }

            if (gameObject.GetComponent<Identidad>().getId().Equals("ItemMunition2"))
            {
                gameObject.gameObject.transform.Rotate(Vector3.up * 100 * Time.deltaTime);
            }

            if (gameObject.GetComponent<Identidad>().getId().Equals("ItemBombGas"))
            {
                gameObject.gameObject.transform.Rotate(Vector3.up * 100 * Time.deltaTime);
            }

            if (gameObject.GetComponent<Identidad>().getId().Equals("ItemTorreta"))
            {
                gameObject.gameObject.transform.Rotate(Vector3.up * 100 * Time.deltaTime);
            }
            if (gameObject.GetComponent<Identidad>().getId().Equals("ItemCarpetBomb") && rotarCarpetBomb)
            {
                gameObject.gameObject.transform.Rotate(Vector3.up * 100 * Time.deltaTime);
            }
            if (gameObject.GetComponent<Identidad>().getId().Equals("Queso") && rotarQueso)
            {
                gameObject.gameObject.transform.Rotate(Vector3.up * 100 * Time.deltaTime);
            }

            if (gameObject.GetComponent<Identidad>().getId().Equals("ItemKeyCard"))
            {
                gameObject.gameObject.transform.Rotate(Vector3.up * 100 * Time.deltaTime);
            }

            if (gameObject.GetComponent<Identidad>().getId().Equals("TrampaRatones") && rotarTrampa)
            {
                gameObject.gameObject.transform.Rotate(Vector3.up * 100 * Time.deltaTime);
            }
     }

      
        void OnTriggerEnter(Collider other)
        {
            // Any collider without one of the three player tags is ignored.
            if (other.gameObject.tag == "Player1" || other.gameObject.tag == "Player2"
                || other.gameObject.tag == "Player3")
            {

                // Only one handler runs per touch; an id missing from this chain, Piedra included,
                // does nothing on contact.
                if (gameObject.GetComponent<Identidad>().getId().Equals("ItemBottle"))
                {
                    recogerBottle(other.gameObject);
                }
                else if (gameObject.GetComponent<Identidad>().getId().Equals("ItemKeyCard"))
                {
                    recogerKeyCard(other.gameObject);
                }
                else if (gameObject.GetComponent<Identidad>().getId().Equals("ItemMunition1"))
                {
                    recogerMunicionGun1(other.gameObject);
                }
                else if (gameObject.GetComponent<Identidad>().getId().Equals("ItemMunition2"))
                {
                    recogerMunicionGun2(other.gameObject);
                }
                else if (gameObject.GetComponent<Identidad>().getId().Equals("ItemBombGas"))
                {
                    recogerBombaGas(other.gameObject);
                }
                else if (gameObject.GetComponent<Identidad>().getId().Equals("ItemTorreta"))
                {
                    recogerTorreta(other.gameObject);
                }
                else if (gameObject.GetComponent<Identidad>().getId().Equals("ItemDisfraz"))
                {
                    recogerDisfraz(other.gameObject);
                }
                else if (gameObject.GetComponent<Identidad>().getId().Equals("ItemCarpetBomb"))
                {
                    recogerCarpetBomb(other.gameObject);
                }
                else if (gameObject.GetComponent<Identidad>().getId().Equals("Queso"))
                {
                    // While the flag is false, a player can stand on the cheese without picking it
                    // up, and the cheese stays in place.
                    if (sePuedeCogerQueso)
                    {
                        recogerQueso(other.gameObject);
                    }
                }
                else if (gameObject.GetComponent<Identidad>().getId().Equals("TrampaRatones"))
                {
                    recogerCepo(other.gameObject);
                }
            }
        }

    
        /// <summary>
        /// Has no slot check, so any tagged player below 100 energy can take the bottle; at 100 or
        /// more the bottle remains.
        /// </summary>
        public void recogerBottle(GameObject obj)
        {
            if (obj.GetComponent<StatePlayer>().getEnergia() < 100)
            {
                GameObject clone = Instantiate(efectPickUp, transform.position, Quaternion.identity) as GameObject;
                clone.GetComponent<ControlSonido>().configuracionSonido(1f, 10, 500);
                clone.GetComponent<ControlSonido>().ejecutarAudio(0);
                Destroy(clone, 2);
                // Destroy takes effect at the end of the frame, so the energy restore on the next
                // line still runs.
                Destroy(gameObject);
    
                obj.GetComponent<StatePlayer>().restaurarEnergia(25);
            }
            
        }

        public void recogerKeyCard(GameObject obj)
        {
            // Each tag line returns only when that player's layout lacks the item; a player whose
            // layout has it falls through to the next checks.
            if (obj.tag.Equals("Player1") && !obj.GetComponent<StatePlayer>().tieneKeyCard(tSlotsP1))
                return;
            if (obj.tag.Equals("Player2") && !obj.GetComponent<StatePlayer>().tieneKeyCard(tSlotsP2))
                return;
            if (obj.tag.Equals("Player3") && !obj.GetComponent<StatePlayer>().tieneKeyCard(tSlotsP3))
                return;
           
            // A player who already holds the key leaves the card where it is; this pickup plays no
            // sound, and its effect lasts 1 second instead of 2.
            if (!obj.GetComponent<StatePlayer>().getKey())
            {
                GameObject clone = Instantiate(efectPickUp, transform.position, Quaternion.identity) as GameObject;
                Destroy(clone, 1);

                Destroy(gameObject);
                obj.GetComponent<StatePlayer>().setKey(true);
            }
            
        }

        
        public void recogerMunicionGun1(GameObject obj)
        {

            if (obj.tag.Equals("Player1") && !obj.GetComponent<StatePlayer>().tieneMissile(tSlotsP1))
                return;
            if (obj.tag.Equals("Player2") && !obj.GetComponent<StatePlayer>().tieneMissile(tSlotsP2))
                return;
            if (obj.tag.Equals("Player3") && !obj.GetComponent<StatePlayer>().tieneMissile(tSlotsP3))
                return;

            // Accepted only while below the player's maximum, and adds 10 whatever the gap; for
            // example, 25 of 30 becomes 35 unless StatePlayer limits it.
            if (obj.GetComponent<StatePlayer>().getNumMunitionMissile() <
                obj.GetComponent<StatePlayer>().getNumMaximoMunicionMissile())
            {
                GameObject clone = Instantiate(efectPickUp) as GameObject;
                clone.GetComponent<ControlSonido>().configuracionSonido(1f, 10, 500);
                clone.GetComponent<ControlSonido>().ejecutarAudio(0);
                clone.transform.position = transform.position;
                Destroy(clone, 2);
                Destroy(gameObject);

                obj.GetComponent<StatePlayer>().incNumMunitionMissile(10);
            }

         }

       
        /// <summary>
        /// Has no capacity check after the slot test, so every touch consumes the item and adds 10.
        /// </summary>
        public void recogerMunicionGun2(GameObject obj)
        {
            if (obj.tag.Equals("Player1") && !obj.GetComponent<StatePlayer>().tieneGun2(tSlotsP1))
                return;
            if (obj.tag.Equals("Player2") && !obj.GetComponent<StatePlayer>().tieneGun2(tSlotsP2))
                return;
            if (obj.tag.Equals("Player3") && !obj.GetComponent<StatePlayer>().tieneGun2(tSlotsP3))
                return;

            GameObject clone = Instantiate(efectPickUp) as GameObject;
            clone.GetComponent<ControlSonido>().configuracionSonido(1f, 10, 500);
            clone.GetComponent<ControlSonido>().ejecutarAudio(0);
            clone.transform.position = transform.position;
            Destroy(clone, 2);
            Destroy(gameObject);

            obj.GetComponent<StatePlayer>().incNumMunitionGun2(10);
        }

        public void recogerBombaGas(GameObject obj)
        {
            if (obj.tag.Equals("Player1") && !obj.GetComponent<StatePlayer>().tieneBombGas(tSlotsP1))
                return;
            if (obj.tag.Equals("Player2") && !obj.GetComponent<StatePlayer>().tieneBombGas(tSlotsP2))
                return;
            if (obj.tag.Equals("Player3") && !obj.GetComponent<StatePlayer>().tieneBombGas(tSlotsP3))
                return;


            // Five is the limit: a count of 4 accepts one more and reaches 5, after which bombs
            // are left on the ground.
            if (obj.GetComponent<StatePlayer>().getNumeroBombGas() < 5)
            {
                GameObject clone = Instantiate(efectPickUp) as GameObject;
                clone.transform.position = transform.position;
                Destroy(clone, 2);
                clone.GetComponent<ControlSonido>().configuracionSonido(1f, 10, 500);
                clone.GetComponent<ControlSonido>().ejecutarAudio(0);
                Destroy(gameObject);
                obj.GetComponent<StatePlayer>().incNumeroBombGas();
            }
        }

    
        /// <summary>
        /// Player1 and Player2 are turned away, so among the tagged players only Player3 can take a
        /// turret, and only while holding fewer than 5.
        /// </summary>
        public void recogerTorreta(GameObject obj)
        {
            if (obj.tag.Equals("Player1"))
                return;
            if (obj.tag.Equals("Player2"))
                return;

            if (obj.GetComponent<StatePlayer>().getNumTorretas() < 5)
            {
                GameObject clone = Instantiate(efectPickUp) as GameObject;
                clone.transform.position = transform.position;
                Destroy(clone, 2);
                clone.GetComponent<ControlSonido>().configuracionSonido(1f, 10, 500);
                clone.GetComponent<ControlSonido>().ejecutarAudio(0);
                Destroy(gameObject);
                obj.GetComponent<StatePlayer>().incNumTorretas();
            }
        }
        public void recogerCepo(GameObject obj)
        {

            if (obj.tag.Equals("Player1") && !obj.GetComponent<StatePlayer>().tieneCepo(tSlotsP1))
                return;
            if (obj.tag.Equals("Player2") && !obj.GetComponent<StatePlayer>().tieneCepo(tSlotsP2))
                return;
            if (obj.tag.Equals("Player3") && !obj.GetComponent<StatePlayer>().tieneCepo(tSlotsP3))
                return;

            // Same limit of five as the other counters; this pickup spawns its effect without
            // sound.
            if (obj.GetComponent<StatePlayer>().getNumeroCepo() < 5)
            {
                GameObject clone = Instantiate(efectPickUp) as GameObject;
                clone.transform.position = transform.position;
                Destroy(clone, 2);
                Destroy(gameObject);
                obj.GetComponent<StatePlayer>().incNumeroCepo();
            }
        }
        public void recogerQueso(GameObject obj)
        {
            if (obj.tag.Equals("Player1") && !obj.GetComponent<StatePlayer>().tieneCheese(tSlotsP1))
                return;
            if (obj.tag.Equals("Player2") && !obj.GetComponent<StatePlayer>().tieneCheese(tSlotsP2))
                return;
            if (obj.tag.Equals("Player3") && !obj.GetComponent<StatePlayer>().tieneCheese(tSlotsP3))
                return;

            if (obj.GetComponent<StatePlayer>().getNumeroQuesos() < 5)
            {
                GameObject clone = Instantiate(efectPickUp) as GameObject;
                clone.transform.position = transform.position;
                Destroy(clone, 2);
                clone.GetComponent<ControlSonido>().configuracionSonido(1f, 10, 500);
                clone.GetComponent<ControlSonido>().ejecutarAudio(0);

                Destroy(gameObject);
                obj.GetComponent<StatePlayer>().incNumeroQuesos();
            }
        }

       
        /// <summary>
        /// Blocks or allows cheese pickup through OnTriggerEnter without changing its spin.
        /// </summary>
        public void setSePuedeCogerQueso(bool s)
        {
            sePuedeCogerQueso = s;
        }

        
        public void setRotarQueso(bool r)
        {
            rotarQueso = r;
        }

        public void setRotarTrampa(bool r)
        {
            rotarTrampa = r;
        }

        public bool estaRotandoTrampa()
        {
            return rotarTrampa;
        }

        public void setRotarCarpetBomb(bool r)
        {
            rotarCarpetBomb = r;
        }

        public bool estaRotandoCarpetBomb()
        {
            return rotarCarpetBomb;
        }

       
        /// <summary>
        /// Only one disguise can be held: if one is already available the item stays; otherwise it
        /// is consumed and the disguise is marked available.
        /// </summary>
        public void recogerDisfraz(GameObject obj)
        {
            if (obj.tag.Equals("Player1") && !obj.GetComponent<StatePlayer>().tieneDisfraz(tSlotsP1))
                return;
            if (obj.tag.Equals("Player2") && !obj.GetComponent<StatePlayer>().tieneDisfraz(tSlotsP2))
                return;
            if (obj.tag.Equals("Player3") && !obj.GetComponent<StatePlayer>().tieneDisfraz(tSlotsP3))
                return;

            if (obj.GetComponent<StatePlayer>().getDisfrazDisponible())
                return;

            GameObject clone = Instantiate(efectPickUp) as GameObject;
            clone.transform.position = transform.position;
            Destroy(clone, 2);
            Destroy(gameObject);
            obj.GetComponent<StatePlayer>().setDisfrazDisponible(true);
        }

     
        /// <summary>
        /// Player1 and Player3 return early, so only Player2 can pick these up, up to 5.
        /// </summary>
        public void recogerCarpetBomb(GameObject obj)
        {
            if (obj.tag.Equals("Player1"))
                return;
            if (obj.tag.Equals("Player3"))
                return;

            if (obj.GetComponent<StatePlayer>().getNumCarpetBombs() < 5)
            {
                // When a detonation is prepared and this item's carpet bomb rotation flag, read
                // through GetComponent<Item>(), is false, the player's carpet bomb is removed
                // before the pickup is counted.
                if (obj.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada()
                    && !gameObject.GetComponent<Item>().estaRotandoCarpetBomb())
                {
                    obj.GetComponent<ControlPersonaje>().quitarCarpetBomb();
                }

                GameObject clone = Instantiate(efectPickUp) as GameObject;
                clone.transform.position = transform.position;
                Destroy(clone, 2);

                clone.GetComponent<ControlSonido>().configuracionSonido(1f, 10, 500);
                clone.GetComponent<ControlSonido>().ejecutarAudio(0);
                Destroy(gameObject);
                obj.GetComponent<StatePlayer>().incNumCarpetBombs();
            }
        }

       
        /// <summary>
        /// Not reached from OnTriggerEnter; after the slot check by tag it stores this stone's
        /// pose, object and id on the player without destroying it.
        /// </summary>
        public void recogerPiedra(GameObject obj)
        {
            if (obj.tag.Equals("Player1") && !obj.GetComponent<StatePlayer>().tienePiedra(tSlotsP1))
                return;
            if (obj.tag.Equals("Player2") && !obj.GetComponent<StatePlayer>().tienePiedra(tSlotsP2))
                return;
            if (obj.tag.Equals("Player3") && !obj.GetComponent<StatePlayer>().tienePiedra(tSlotsP3))
                return;

            // This loop walks tSlotsP3 whatever the player's tag, and calls seleccionarItem for
            // each slot that holds Piedra.
            for (int i = 0; i < tSlotsP3.Length; i++)
            {
                if (tSlotsP3[i] == tipoItem.Piedra)
                {
                    obj.GetComponent<StatePlayer>().seleccionarItem(i);
                }
            }
            obj.GetComponent<StatePlayer>().posicionPiedra = gameObject.transform.position;
            obj.GetComponent<StatePlayer>().rotacionPiedra = gameObject.transform.rotation;
            obj.GetComponent<StatePlayer>().setPiedraObj(gameObject);
            obj.GetComponent<StatePlayer>().setIdPiedraDisponible(gameObject.GetComponent<EstadoPiedra>().idPiedra);
            obj.GetComponent<StatePlayer>().setPiedraEncimaPlayer(true);

        }
    }
}
