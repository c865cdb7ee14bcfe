using UnityEngine;
using Assets.Code.Otros;
using Assets.Code.Sonido;

namespace Assets.Code.Characters{
	/// <summary>
	/// Holds the player's health, ammunition, item counts, ability energies and timers, and the
	/// selected inventory slot. Most counters are clamped to a fixed range by their inc/dec
	/// methods, but the plain setters skip those limits.
	/// </summary>
	public class StatePlayer : MonoBehaviour {
		private float energia;
		private int numeroBotellasEnergia;
		private int numMunitionGun1;
		private int numMunitionGun2;
		private int numMaximoMunicionMissile;
		private int numMunitionMissile;
		private int numeroBombGas;
		private int numeroCepo;
		private int numeroQuesos;
		private int numeroCarpetBombs;
		private int numeroTorretas;
		private bool tieneKey;
		private bool disfrazDisponible;
		private bool piedraDisponible;
		private int idPiedraDisponible;
		private bool carpetBombDisponible;
		
		private float tiempoHipnosis;
		private float tiempoHamelin;
		private float tiempoDisfraz;
		
		private float energiaSuperRun;
		private float energiaCampoCurativo;
		private float energiaTeletransporte;
		private float energiaFly;
		private float distanciaSalto;
		private float tiempoHolograma;
		
		private bool puedeRegenerarSalto;
		private bool puedeRegenerarInvisible;
		private bool puedeRegenerarHamelin;
		private bool puedeRegenerarHolograma;
		
		private bool death;
		private bool haMuerto;
		private bool escondido;
		
		private int numSeguidoresHamelin;
		
		private bool invisible;
		private bool estaEjecutandoHamelin;
		private bool levitando;
		private bool teletransportacion;
		private bool campoCurativo;
		private bool preparadaDetonacionCarpetBomb;

		/// <summary>
		/// One flag per slot; cambiarEstadoItem keeps at most one true, but seleccionarItem can set
		/// several.
		/// </summary>
		public bool[] tablaItems;
		
		// variables auxiliares
		private bool acoplado;
		private bool estaTorretaCreada;
		
		private GameObject piedraObj;
		public Vector3 posicionPiedra;
		public Quaternion rotacionPiedra;
		
		private bool ultimoDisparoMissile;

		// variables saltar
		private float distanciaMaximaSalto;
		private float anguloMaximoSalto;
		private float anguloMinimoSalto;
		private float alturaMaximaSalto;
		
		// variables lanzar queso
		private float distanciaMaximaLanzarQueso;
		private float anguloMaximoLanzarQueso;
		private float anguloMinimoLanzarQueso;
		
		// variables lanzar bomba
		private float distanciaMaximaLanzarBomba;
		private float anguloMaximoLanzarBomba;
		private float anguloMinimoLanzarBomba;
		
		// Use this for initialization
		void Start () {		
			escondido = false;
			energia = 100.0f;
			numMunitionGun1 = 0;
			numMunitionGun2 = 0;
			numMaximoMunicionMissile = 10;
			// Missiles start full at the maximum of 10, unlike the guns, which start empty.
			numMunitionMissile = numMaximoMunicionMissile;
			numeroCepo = 0;
			numeroQuesos = 0;
			numeroBotellasEnergia = 0;
			numeroBombGas = 0;
			numeroCarpetBombs = 0;
			// Turrets start at 5, the same value incNumTorretas caps at.
			numeroTorretas = 5;
			
			tiempoHipnosis = 15.0f;
			tiempoHamelin = 30;
			// These energies have no inc method here, so the 100 set now is their ceiling unless
			// some other code resets them.
			energiaSuperRun = 100.0f; // energia maxima
			energiaCampoCurativo = 100.0f;  // energia maxima
			energiaTeletransporte = 100.0f;  // energia maxima
			energiaFly = 100.0f; // energia maxima
			distanciaSalto = 200.0f; // distancia maxima
			
			distanciaMaximaSalto = 0.0f;
			anguloMaximoSalto = 0.0f;
			anguloMinimoSalto = 0.0f;
			alturaMaximaSalto = 0.0f;
			
			distanciaMaximaLanzarQueso = 0.0f;
			anguloMaximoLanzarQueso = 0.0f;
			anguloMinimoLanzarQueso = 0.0f;
			
			distanciaMaximaLanzarBomba = 0.0f;
			anguloMaximoLanzarBomba = 0.0f;
			anguloMinimoLanzarBomba = 0.0f;
			
			tiempoHolograma = 10.0f;
			
			disfrazDisponible = true;
			tiempoDisfraz = 30.0f;
			
			piedraDisponible = false;
			idPiedraDisponible = 0;
			
			carpetBombDisponible = false;
			
			death = false;
			haMuerto = false;
			levitando = false;
			estaEjecutandoHamelin = false;
			
			numSeguidoresHamelin = 0;
			
			tieneKey = false;	// no tiene tarjeta para desbloquear el escudo de la mina
			
			acoplado = true;  // no esta desacoplado de la bici
			estaTorretaCreada = false;  // no tiene creada la torreta
			
			puedeRegenerarSalto = true;
			puedeRegenerarInvisible = true;
			puedeRegenerarHamelin = true;	
			puedeRegenerarHolograma = true;	
			
			// The table has 10 slots; any id outside 0..9 given to the slot methods throws
			// IndexOutOfRangeException.
			tablaItems = new bool[10];
			
			for(int i=0; i < tablaItems.Length; i++){
				tablaItems[i] = false;
			}
		} // fin Start()



		public void setEnergia(float e){
			energia = e;
		} // fin setEnergia()

		public float getEnergia(){
			return energia;
		} // fin getEnergia()
		
		/// <summary>
		/// Negative amounts raise health with no upper cap. The hurt sound plays on every call,
		/// even once energia is already 0.
		/// </summary>
		public void quitarEnergia(float cantidad){
			energia -= cantidad;
			gameObject.GetComponent<ControlSonido>().configuracionSonido(1.0f, 20.0f, 10.0f);
			gameObject.GetComponent<ControlSonido>().ejecutarAudio(8); // sonido del Player

			// At zero health the NavMeshAgent and collider are switched off, so the body stops
			// moving and stops taking hits. Nothing here turns them back on.
			if(energia <= 0){
				energia = 0;
                death = true;
				gameObject.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
				gameObject.collider.enabled = false;
			}
		} // fin quitarEnergia()
		
		/// <summary>
		/// Capped at 100 but with no lower bound, so a negative amount can push energia below zero
		/// without setting death.
		/// </summary>
		public void restaurarEnergia(float cantidad){
			energia += cantidad;
			if(energia >= 100){
				energia = 100;
			}
		} // fin restaurarEnergia()

		// metodos para el getter y setter de los objetos
		// ---------------------------------------------------------------------------------
		public int getNumeroBotellas() {
			return numeroBotellasEnergia;
		} // fin getNumeroBotellas()

		public void incNumeroBotellas() {
			numeroBotellasEnergia++;
			// Bottles, gas bombs, traps, cheeses, turrets and carpet bombs all cap at 5 when
			// incremented and floor at 0 when decremented.
			if (numeroBotellasEnergia > 5) {
				numeroBotellasEnergia = 5;
			}
		} // fin incNumeroBotellas()
		
		public void decNumeroBotellas() {
			numeroBotellasEnergia--;
			if (numeroBotellasEnergia < 0) {
				numeroBotellasEnergia = 0;
			}
		} // fin decNumeroBotellas()
		// ---------------------------------------------------------------------------------
		
		public int getNumeroBombGas() {
			return numeroBombGas;
		} // fin getNumeroBombGas()

		/// <summary>
		/// Bypasses the 0..5 range that inc/dec keep.
		/// </summary>
		public void setNumeroBombGas(int n) {
			numeroBombGas = n;
		} // fin setNumeroBombGas()
		
		public void incNumeroBombGas() {
			numeroBombGas++;
			if (numeroBombGas > 5) {
				numeroBombGas = 5;
			}
		} // fin incNumeroBombGas()
		
		public void decNumeroBombGas() {
			numeroBombGas--;
			if (numeroBombGas < 0) {
				numeroBombGas = 0;
			}
		} // fin decNumeroBombGas()
		// ---------------------------------------------------------------------------------
		
		public int getNumeroCepo() {
			return numeroCepo;
		} // fin getNumeroCepo()

		public void incNumeroCepo() {
			numeroCepo++;
			if (numeroCepo > 5) {
				numeroCepo = 5;
			}
		} // fin incNumeroCepo()
		
		public void decNumeroCepo() {
			numeroCepo--;
			if (numeroCepo < 0) {
				numeroCepo = 0;
			}
		} // fin decNumeroCepo()
		// ---------------------------------------------------------------------------------
		
		public int getNumeroQuesos() {
			return numeroQuesos;
		} // fin getNumeroQuesos()

		public void setNumeroQuesos(int n) {
			numeroQuesos = n;
		} // fin setNumeroQuesos()
		
		public void incNumeroQuesos() {
			numeroQuesos++;
			if (numeroQuesos > 5) {
				numeroQuesos = 5;
			}
		} // fin incNumeroQuesos()
		
		public void decNumeroQuesos() {
			numeroQuesos--;
			if (numeroQuesos < 0) {
				numeroQuesos = 0;
			}
		} // fin decNumeroQuesos()
		// ---------------------------------------------------------------------------------
		
		public int getNumMunitionGun1() {
			return numMunitionGun1;
		} // fin getNumMunitionGun1()
		
		/// <summary>
		/// Adds any amount, then caps at 100; a negative amount is not floored here.
		/// </summary>
		public void incNumMunitionGun1(int cantidad) {
			numMunitionGun1 += cantidad;
			if (numMunitionGun1 > 100) {
				numMunitionGun1 = 100;
			}
		} // fin incNumMunitionGun1()
		
		public void decNumMunitionGun1() {
			numMunitionGun1--;
			if (numMunitionGun1 < 0) {
				numMunitionGun1 = 0;
			}
		} // fin decNumMunitionGun1()
		// ---------------------------------------------------------------------------------
		
		public int getNumMunitionGun2() {
			return numMunitionGun2;
		} // fin getNumMunitionGun2()
		
		public void incNumMunitionGun2(int cantidad) {
			numMunitionGun2 += cantidad;
			if (numMunitionGun2 > 100) {
				numMunitionGun2 = 100;
			}
		} // fin incNumMunitionGun2()
		
		public void decNumMunitionGun2() {
			numMunitionGun2--;
			if (numMunitionGun2 < 0) {
				numMunitionGun2 = 0;
			}
		} // fin decNumMunitionGun2()
		// ---------------------------------------------------------------------------------
		
		public int getNumMaximoMunicionMissile(){
			return numMaximoMunicionMissile;
		} // fin getNumMaximoMunicionMissile()
		
		/// <summary>
		/// Only stored; nothing shown here uses this value to cap numMunitionMissile, whose inc cap
		/// is 100.
		/// </summary>
		public void setNumMaximoMunicionMissile(int n){
			numMaximoMunicionMissile = n;
		} // fin setNumMaximoMunicionMissile()
		
		public void setNumMunitionMissile(int n) {
			numMunitionMissile = n;
		} // fin setNumMunitionMissile()

		public int getNumMunitionMissile() {
			return numMunitionMissile;
		} // fin getNumMunitionMissile()
		
		/// <summary>
		/// Picking up any amount clears the last-shot flag. For example, 0 ammo plus 5 gives 5 with
		/// the flag false.
		/// </summary>
		public void incNumMunitionMissile(int cantidad) {
			numMunitionMissile += cantidad;
			ultimoDisparoMissile = false; // deja de ser el ultimo disparo debido a que he recogido municion
			if (numMunitionMissile > 100) {
				numMunitionMissile = 100;
			}
		} // fin incNumMunitionMissile()
		
		public void decNumMunitionMissile() {
			numMunitionMissile--;
			// The flag is set both when the last missile is fired and on a decrement that starts
			// at 0.
			if (numMunitionMissile <= 0) {
				numMunitionMissile = 0;
				ultimoDisparoMissile = true; // nos quedamos sin municion (disparando su ultimo misil)
			}
		} // fin decNumMunitionMissile()

		public bool getUltimoDisparoMissile(){
			return ultimoDisparoMissile;
		} // fin getUltimoDisparoMissile()
		
		public void setUltimoDisparoMissile(bool ult){
			ultimoDisparoMissile = ult;
		} // fin setUltimoDisparoMissile()
		// ---------------------------------------------------------------------------------
		
		// Tiempos
		
		// hipnosis
		public float getTiempoDisponibleHipnosis(){
			return tiempoHipnosis;
		} // fin getTiempoDisponibleHipnosis()
		
		/// <summary>
		/// Hipnosis has no inc method, so its 15 only ever goes down here.
		/// </summary>
		public void decTiempoDisponibleHipnosis(float t){
			tiempoHipnosis -= t;
			if(tiempoHipnosis < 0.0f){
				tiempoHipnosis = 0.0f;
			}
		} // fin decTiempoDisponibleHipnosis()
		
		// hamelin
		public void setTiempoDisponibleHamelin(float t){
			tiempoHamelin = t;
		} // fin setTiempoDisponibleHamelin()
		
		public float getTiempoDisponibleHamelin(){
			return tiempoHamelin;
		} // fin getTiempoDisponibleHamelin()
		
		/// <summary>
		/// Hamelin time is capped at 30, the same as its start value.
		/// </summary>
		public void incTiempoDisponibleHamelin(float t){
			tiempoHamelin += t;
			if(tiempoHamelin > 30.0f){
				tiempoHamelin = 30.0f;
			}
		} // fin incTiempoDisponibleHamelin()

		public void decTiempoDisponibleHamelin(float t){
			tiempoHamelin -= t;
			if(tiempoHamelin < 0){
				tiempoHamelin = 0.0f;
			}
		} // fin decTiempoDisponibleHamelin()

		public void setEstaEjecutandoHamelin(bool e){
			estaEjecutandoHamelin = e;
		} // fin setEstaEjecutandoHamelin()

		public bool getEstaEjecutandoHamelin(){
			return estaEjecutandoHamelin;
		} // fin getEstaEjecutandoHamelin()

		public bool getPuedeRegenerarHamelin(){
			return puedeRegenerarHamelin;
		} // fin getPuedeRegenerarHamelin()
		
		public void setPuedeRegenerarHamelin(bool puede){
			puedeRegenerarHamelin = puede;
		} // fin setPuedeRegenerarHamelin()		
		
		// hologramas (ataque y defensa)
		public void setTiempoDisponibleHolograma(float t){
			tiempoHolograma = t;
		} // fin setTiempoDisponibleHolograma()

		public float getTiempoDisponibleHolograma(){
			return tiempoHolograma;
		} // fin getTiempoDisponibleHolograma()
		
		public void decTiempoDisponibleHolograma(float t){
			tiempoHolograma -= t;
			if(tiempoHolograma < 0){
				tiempoHolograma = 0;
			}
		} // fin decTiempoDisponibleHolograma()
		
		/// <summary>
		/// Hologram time is capped at 10, matching its start value.
		/// </summary>
		public void incTiempoDisponibleHolograma(float t){
			tiempoHolograma += t;
			if(tiempoHolograma > 10.0f){
				tiempoHolograma = 10.0f;
			}
		} // fin incTiempoDisponibleHolograma()

		public bool getPuedeRegenerarHolograma(){
			return puedeRegenerarHolograma;
		} // fin getPuedeRegenerarHolograma()
		
		public void setPuedeRegenerarHolograma(bool puede){
			puedeRegenerarHolograma = puede;
		} // fin setPuedeRegenerarHolograma()		

		// ---------------------------------------------------------------------------------
		// Energias
		
		// energia de ataque fast run
		public float getEnergiaSuperRun(){
			return energiaSuperRun;
		} // fin getEnergiaSuperRun()

		public void decEnergiaSuperRun(float e){
			energiaSuperRun -= e;
			if(energiaSuperRun < 0){
				energiaSuperRun = 0.0f;
			}
		} // fin decEnergiaSuperRun()
		
		
		// energia del campo curativo
		public float getEnergiaCampoCurativo(){
			return energiaCampoCurativo;
		} // fin getEnergiaCampoCurativo()
		
		public void decEnergiaCampoCurativo(float e){
			energiaCampoCurativo -= e;
			if(energiaCampoCurativo < 0){
				energiaCampoCurativo = 0.0f;
			}
		} // fin decEnergiaCampoCurativo()
		
		
		// energia de teletransportacion
		public float getEnergiaTeletransportacion(){
			return energiaTeletransporte;
		} // fin getEnergiaTeletransportacion()
		
		public void decEnergiaTeletransportacion(float e){
			energiaTeletransporte -= e;
			if(energiaTeletransporte < 0){
				energiaTeletransporte = 0.0f;
			}
		} // fin decEnergiaTeletransportacion()
		
		
		// energia de fly
		public float getEnergiaFly(){
			return energiaFly;
		} // fin getEnergiaFly()
		
		public void decEnergiaFly(float e){
			energiaFly -= e;
			if(energiaFly < 0){
				energiaFly = 0.0f;
			}
		} // fin decEnergiaFly()
		
		// distancia maxima de salto
		public float getDistanciaSalto(){
			return distanciaSalto;
		} // fin getDistanciaSalto()
		
		public void setDistanciaSalto(float d){
			distanciaSalto = d;
		} // fin setDistanciaSalto()
		
		public void decDistanciaSalto(float d){
			distanciaSalto -= d;
			if(distanciaSalto < 0){
				distanciaSalto = 0.0f;
			}
		} // fin decDistanciaSalto()
		
		/// <summary>
		/// Jump distance is capped at 200, matching its start value; setDistanciaSalto is not
		/// limited.
		/// </summary>
		public void incDistanciaSalto(float t){
			distanciaSalto += t;
			if(distanciaSalto > 200.0f){
				distanciaSalto = 200.0f;
			}
		} // fin incDistanciaSalto()

		public bool getPuedeRegenerarSalto(){
			return puedeRegenerarSalto;
		} // fin getPuedeRegenerarSalto()
		
		public void setPuedeRegenerarSalto(bool puede){
			puedeRegenerarSalto = puede;
		} // fin setPuedeRegenerarSalto()
		
		// ---------
		public float getDistanciaMaximaSalto(){
			return distanciaMaximaSalto;
		} // fin getDistanciaMaximaSalto()
		
		public void setDistanciaMaximaSalto(float d){
			distanciaMaximaSalto = d;
		} // fin setDistanciaMaximaSalto()

		// ---------
		public float getAnguloMaximoSalto(){
			return anguloMaximoSalto;
		} // fin getAnguloMaximoSalto()
		
		public void setAnguloMaximoSalto(float a){
			anguloMaximoSalto = a;
		} // fin setAnguloMaximoSalto()
		
		// ---------
		public float getAnguloMinimoSalto(){
			return anguloMinimoSalto;
		} // fin getAnguloMinimoSalto()
		
		public void setAnguloMinimoSalto(float a){
			anguloMinimoSalto = a;
		} // fin setAnguloMinimoSalto()

		// ---------
		public float getAlturaMaximaSalto(){
			return alturaMaximaSalto;
		} // fin getAlturaMaximaSalto()
		
		public void setAlturaMaximaSalto(float a){
			alturaMaximaSalto = a;
		} // fin setAlturaMaximaSalto()
		
		// ---------
		public float getDistanciaMaximaLanzarQueso(){
			return distanciaMaximaLanzarQueso;
		} // fin getDistanciaMaximaLanzarQueso()
		
		public void setDistanciaMaximaLanzarQueso(float d){
			distanciaMaximaLanzarQueso = d;
		} // fin setDistanciaMaximaLanzarQueso()
		
		// ---------
		public float getAnguloMaximoLanzarQueso(){
			return anguloMaximoLanzarQueso;
		} // fin getAnguloMaximoLanzarQueso()
		
		public void setAnguloMaximoLanzarQueso(float a){
			anguloMaximoLanzarQueso = a;
		} // fin setAnguloMaximoLanzarQueso()
		
		// ---------
		public float getAnguloMinimoLanzarQueso(){
			return anguloMinimoLanzarQueso;
		} // fin getAnguloMinimoLanzarQueso()
		
		public void setAnguloMinimoLanzarQueso(float a){
			anguloMinimoLanzarQueso = a;
		} // fin setAnguloMinimoLanzarQueso()

		// ---------
		public float getDistanciaMaximaLanzarBomba(){
			return distanciaMaximaLanzarBomba;
		} // fin getDistanciaMaximaLanzarBomba()
		
		public void setDistanciaMaximaLanzarBomba(float d){
			distanciaMaximaLanzarBomba = d;
		} // fin setDistanciaMaximaLanzarBomba()
		
		// ---------
		public float getAnguloMaximoLanzarBomba(){
			return anguloMaximoLanzarBomba;
		} // fin getAnguloMaximoLanzarBomba()
		
		public void setAnguloMaximoLanzarBomba(float a){
			anguloMaximoLanzarBomba = a;
		} // fin setAnguloMaximoLanzarBomba()
		
		// ---------
		public float getAnguloMinimoLanzarBomba(){
			return anguloMinimoLanzarBomba;
		} // fin getAnguloMinimoLanzarBomba()
		
		public void setAnguloMinimoLanzarBomba(float a){
			anguloMinimoLanzarBomba = a;
		} // fin setAnguloMinimoLanzarBomba()
		// ---------

		// ---------
		public void setDeath(bool d){
			death = d;
		} // fin setDeath()

		public bool getDeath(){
			return death;
		} // fin getDeath()
		
		
		// ---------
		public void setHaMuerto(bool m){
			haMuerto = m;
		} // fin setHaMuerto()
		
		public bool getHaMuerto(){
			return haMuerto;
		} // fin getHaMuerto()
		// ---------
		
		// ---------------------------------------------------------------------------------
		// Tabla de los slots de los items
		public void deseleccionarItems(){
			for(int i=0; i < tablaItems.Length; i++){
				tablaItems[i] = false;
			}
		} // fin deseleccionarItems()
		
		/// <summary>
		/// Clears every other slot and then toggles this one, so calling it on the selected slot
		/// leaves no slot selected.
		/// </summary>
		public void cambiarEstadoItem(int id){
			for(int i=0; i < tablaItems.Length; i++){
				if(id != i){
					tablaItems[i] = false;
				}
			}
			tablaItems[id] = !(tablaItems[id]);
		} // fin cambiarEstadoItem
		
		public void seleccionarItem(int id){
			tablaItems[id] = true;
		} // fin seleccionarItem()
		
		public void deseleccionarItem(int id){
			tablaItems[id] = false;
		} // fin deseleccionarItem()
		
		public bool itemSeleccionado(int id){
			return tablaItems[id];
		} // fin itemSeleccionado()
		
		/// <summary>
		/// Returns the lowest selected index, or -1 when none is selected.
		/// </summary>
		public int slotSeleccionado(){
			for(int i=0; i < tablaItems.Length; i++){
				if(tablaItems[i] == true){
					return i;	
				}
			}
			return -1;
		} // fin slotSeleccionado()

		/// <summary>
		/// Each tiene* method does a linear scan of the passed array for one tipoItem value. An
		/// empty array gives false; a null array throws.
		/// </summary>
		public bool tieneGun1(tipoItem[] t){
			for(int i=0; i < t.Length; i++){
				if(t[i] == tipoItem.Gun1){
					return true;
				}
			}
			return false;
		} // fin tieneGun1()

		public bool tieneGun2(tipoItem[] t){
			for(int i=0; i < t.Length; i++){
				if(t[i] == tipoItem.Gun2){
					return true;
				}
			}
			return false;
		} // fin tieneGun2()

		public bool tieneBombGas(tipoItem[] t){
			for(int i=0; i < t.Length; i++){
				if(t[i] == tipoItem.BombGas){
					return true;
				}
			}
			return false;
		} // fin tieneBombGas()

		public bool tieneCheese(tipoItem[] t){
			for(int i=0; i < t.Length; i++){
				if(t[i] == tipoItem.Cheese){
					return true;
				}
			}
			return false;
		} // fin tieneCheese()

		public bool tieneBottle(tipoItem[] t){
			for(int i=0; i < t.Length; i++){
				if(t[i] == tipoItem.Bottle){
					return true;
				}
			}
			return false;
		} // fin tieneBottle()

		public bool tieneCepo(tipoItem[] t){
			for(int i=0; i < t.Length; i++){
				if(t[i] == tipoItem.Cepo){
					return true;
				}
			}
			return false;
		} // fin tieneCepo()

		/// <summary>
		/// Checks for tipoItem.Invisible, not a value named after disfraz.
		/// </summary>
		public bool tieneDisfraz(tipoItem[] t){
			for(int i=0; i < t.Length; i++){
				if(t[i] == tipoItem.Invisible){
					return true;
				}
			}
			return false;
		} // fin tieneDisfraz()

		public bool tieneCarpetBomb(tipoItem[] t){
			for(int i=0; i < t.Length; i++){
				if(t[i] == tipoItem.CarpetBomb){
					return true;
				}
			}
			return false;
		} // fin tieneCarpetBomb()

		public bool tienePiedra(tipoItem[] t){
			for(int i=0; i < t.Length; i++){
				if(t[i] == tipoItem.Piedra){
					return true;
				}
			}
			return false;
		} // fin tienePiedra()

		public bool tieneKeyCard(tipoItem[] t){
			for(int i=0; i < t.Length; i++){
				if(t[i] == tipoItem.Key){
					return true;
				}
			}
			return false;
		} // fin tieneKeyCard()

		public bool tieneMissile(tipoItem[] t){
			for(int i=0; i < t.Length; i++){
				if(t[i] == tipoItem.Missile){
					return true;
				}
			}
			return false;
		} // fin tieneMissile()
		// ---------------------------------------------------------------------------------
		
		// metodos para el control de escondido
		// -----------------------------------------
		public void setEscondido(bool e){
			escondido = e;
		} // fin setEscondido()
		
		public bool getEscondido(){
			return escondido;
		} // fin getEscondido()		
		// -----------------------------------------
		
		// metodos para el control del estado de key card
		// -----------------------------------------
		public void setKey(bool k){
			tieneKey = k;
		} // fin setKey()
		
		public bool getKey(){
			return tieneKey;
		} // fin getKey()		
		// -----------------------------------------
		
		
		// metodos para conocer los seguidores que hemos engañado
		// -----------------------------------------
		public void setNumSeguidoresHamelin(int n){
			numSeguidoresHamelin = n;
		} // fin setNumSeguidoresHamelin()
		
		public int getNumSeguidoresHamelin(){
			return numSeguidoresHamelin;
		} // fin getNumSeguidoresHamelin()		

		/// <summary>
		/// Has no upper bound, unlike the item counts.
		/// </summary>
		public void incNumSeguidoresHamelin(){
			numSeguidoresHamelin++;
		} // fin incNumSeguidoresHamelin()
		// -----------------------------------------	
		
		
		// metodos para conocer si el disfraz esta activo
		// -----------------------------------------
		public void setInvisible(bool i){
			invisible = i;
		} // fin setInvisible()
		
		public bool getInvisible(){
			return invisible;
		} // fin getInvisible()
		// -----------------------------------------
		
		public bool getPuedeRegenerarInvisible(){
			return puedeRegenerarInvisible;
		} // fin getPuedeRegenerarInvisible()
		
		public void setPuedeRegenerarInvisible(bool puede){
			puedeRegenerarInvisible = puede;
		} // fin setPuedeRegenerarInvisible()		
		

		// -----------------------------------------
		public void setLevitando(bool l){
			levitando = l;
		} // fin setLevitando()

		public bool getLevitando(){
			return levitando;
		} // fin getLevitando()
		// -----------------------------------------


		// metodos para conocer si el teletransportacion esta activo
		// -----------------------------------------
		public void setTeletransportacion(bool t){
			teletransportacion = t;
		} // fin setTeletransportacion()
		
		public bool getTeletransportacion(){
			return teletransportacion;
		} // fin getTeletransportacion()

		// -----------------------------------------
		
		public void setCampoCurativo(bool c){
			campoCurativo = c;
		} // fin setCampoCurativo()
		
		public bool getCampoCurativo(){
			return campoCurativo;
		} // fin getCampoCurativo()
		// -----------------------------------------

		// metodos para conocer si el item "disponible" ya esta cogido o no
		// -----------------------------------------
		public void setDisfrazDisponible(bool d){
			disfrazDisponible = d;
		} // fin setDisfrazDisponible()
		
		public bool getDisfrazDisponible(){
			return disfrazDisponible;
		} // fin getDisfrazDisponible()
		// -----------------------------------------

		// metodos para el tiempo de Disfraz
		// -----------------------------------------
		public void setTiempoDisponibleDisfraz(float t){
			tiempoDisfraz = t;
		} // fin setTiempoDisponibleDisfraz()
		
		public float getTiempoDisponibleDisfraz(){
			return tiempoDisfraz;
		} // fin getTiempoDisponibleDIsfraz()
		
		public void decTiempoDisponibleDisfraz(float t){
			tiempoDisfraz -= t;
			if(tiempoDisfraz < 0){
				tiempoDisfraz = 0.0f;
			}
		} // fin decTiempoDisponibleDisfraz()
		
		/// <summary>
		/// Disguise time is capped at 30, matching its start value.
		/// </summary>
		public void incTiempoDisponibleDisfraz(float t){
			tiempoDisfraz += t;
			if(tiempoDisfraz > 30.0f){
				tiempoDisfraz = 30.0f;
			}
		} // fin incTiempoDisponibleDisfraz()
		// -----------------------------------------

		// metodos para el item Piedra
		// -----------------------------------------
		public void setPiedraEncimaPlayer(bool d){
			piedraDisponible = d;
		} // fin setPiedraEncimaPlayer()
		
		public bool getPiedraEncimaPlayer(){
			return piedraDisponible;
		} // fin getPiedraEncimaPlayer()
		
		public void setIdPiedraDisponible(int id){
			idPiedraDisponible = id;
		} // fin setIdPiedraDisponble()
		
		public int getIdPiedraDisponible(){
			return idPiedraDisponible;
		} // fin getIdPiedraDisponible()
		// -----------------------------------------
		
		public void setPiedraObj(GameObject p){
			piedraObj = p;
		} // fin setPiedra()
		
		public GameObject getPiedraObj(){
			return piedraObj;
		} // fin getPiedra()
		// -----------------------------------------

		// metodos para el item Torreta
		// -----------------------------------------
		public void setNumTorretas(int n) {
			numeroTorretas = n;
		} // fin setNumTorretas()
		
		public int getNumTorretas() {
			return numeroTorretas;
		} // fin getNumTorretas()
		
		public void incNumTorretas() {
			numeroTorretas++;
			if (numeroTorretas > 5) {
				numeroTorretas = 5;
			}
		} // fin incNumTorretas()
		
		public void decNumTorretas() {
			numeroTorretas--;
			if (numeroTorretas < 0) {
				numeroTorretas = 0;
			}
		} // fin decNumTorretas()
		// -----------------------------------------

		// metodos para el item Carpet Bomb
		// -----------------------------------------
		public void setNumCarpetBombs(int n) {
			numeroCarpetBombs = n;
		} // fin setNumCarpetBombs()

		public int getNumCarpetBombs() {
			return numeroCarpetBombs;
		} // fin getNumCarpetBombs()
		
		public void incNumCarpetBombs() {
			numeroCarpetBombs++;
			if (numeroCarpetBombs > 5) {
				numeroCarpetBombs = 5;
			}
		} // fin incNumCarpetBombs()
		
		public void decNumeroCarpetBombs() {
			numeroCarpetBombs--;
			if (numeroCarpetBombs < 0) {
				numeroCarpetBombs = 0;
			}
		} // fin decNumeroCarpetBombs()
		
		public void prepararDetonacionCarpetBomb(bool p){
			preparadaDetonacionCarpetBomb = p;
		} // fin prepararDetonacionCarpetBomb()
		
		public bool getDetonacionCarpetBombPreparada(){
			return preparadaDetonacionCarpetBomb;
		} // fin getDetonacionCarpetBombPreparada()
		// -----------------------------------------
		
		// metodos aux para el control de la bici
		// -----------------------------------------
		public void setAcoplar(){
			acoplado = true;
		} // fin setAcoplar()
		
		public void setDesacoplar(){
			acoplado = false;
		} // fin setDesacoplar()
		
		public bool getAcoplado(){
			return acoplado;
		} // fin getAcoplado()
		
		public bool getEstaTorretaCreada(){
			return estaTorretaCreada;
		} // fin getEstaTorretaCreada()
		
		public void setEstaTorretaCreada(bool existe){
			estaTorretaCreada = existe;
		} // fin setEstaTorretaCreada()
		// -----------------------------------------
	
	} // fin clase

} // fin namespace
