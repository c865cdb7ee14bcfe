/*
 * Groups game tuning values as compile-time constants in the static class c. It also holds enums
 * for items, thrown objects, parabolic shots, stone states and column types, plus a second
 * constant class of camera, player, slot and bar values. Nothing here holds state or runs; every
 * value is fixed when the code is compiled. Enum members without explicit numbers take consecutive
 * values from zero in declaration order, so their order is part of each value.
 */
using UnityEngine;

namespace Assets.Code.Otros
{
    /// <summary>
    /// Has no access modifier, so it is internal; as const members, each value is copied into the
    /// using code at compile time, so changing one means rebuilding that code.
    /// </summary>
    static class c/*onstantes*/
    {
        // Escenario.
        public const float distanciaCamaraPlayer = 6f;
        public const float distanciaCamaraPlayerLevelBoss = 15f;
        public const float cameraBackDistance = 1.2f;
        public const float gravedad = 9.8f;
        public const float escaladoXGround = 20f;
        public const float escaladoZGround = 15.4f;
        public const float velocidadRotacionItem = 100f;
        public const float tiempoAntesDeMostrarGameOver = 1.5f;

        // Items.
        // Max numero cosas que puedo recurir, y otros de numero de habilidades.
        public const int numMaximosBottles = 5;
        /// <summary>
        /// Each of these item caps is 5; they are separate constants, so one can change without the
        /// others.
        /// </summary>
        public const int numMaximoBombGas = 5;
        public const int numMaximoCepo = 5;
        public const int numMaximoQuesos = 5;
        public const int numMaximoCarpetBombs = 5;
        /// <summary>
        /// With numBulletsItemMunitionGun1 at 10, this cap of 100 is ten times that count.
        /// </summary>
        public const int numMaximoMunicionGun1 = 100;
        public const int numMaximoMunicionGun2 = 100;

        public const float tiempoTotalHipnosis = 15f;
        public const float tiempoTotalHamelin = 30f;
        public const float tiempoTotalDisfraz = 30f;

        public const float velocidadRegeneracionHamelin = 0.4f;
        public const float velocidadRegeneracionDisfraz = 0.4f;
        public const float velocidadRegeneracionSalto = 0.4f;
        public const float velocidadRegeneracionHolograma = 0.4f;

        /// <summary>
        /// Each energy total is 100; the loss factors range from 3 for the healing field to 20 for
        /// teleportation, and 100 is five times 20.
        /// </summary>
        public const float energiaTotalSuperRun = 100f;
        public const float factorPerdidaEnergiaSuperRun = 5f;

        public const float energiaTotalCampoCurativo = 100f;
        public const float factorPerdidaEnergiaCampoCurativo = 3f;

        public const float energiaTotalTeletransportacion = 100f;
        public const float factorPerdidaTeletransportacion = 20f;

        public const float energiaTotalFly = 100f;
        public const float factorPerdidaFly = 5f;

        public const float distanciaTotalSalto = 200f;

        public const float tiempoTotalHolograma = 10f;

        // Botellas.
        public const float cantidadEnergiaRestauradaBottle = 25f;

        // Habilidades.
        public const int distanciaMaximaTeletransporte = 10;
        /// <summary>
        /// These distances are int; compared against float distances they are promoted to float, so
        /// 10 acts as 10f.
        /// </summary>
        public const int distanciaMaximaCampoCurativo = 10;
        public const int distanciaMaximaCarpetBomb = 2;
        public const float duracionTiempoCampoCurativo = 10f;
        public const float regeneracionPorSegundoCampoCurativo = 1.7f;
        public const float distanciaMaximaTrampaRatones = 2f;

        public const float distanciaMaximaTiroParabolico = 1000f;
        public const float distanciaMaximaAccionSalto = 1000f;
        public const float distanciaMaximaLanzarQueso = 1000f;
        public const float distanciaMaximaLanzarBomba = 1000f;
        public const float distanciaMaximaLanzarPiedra = 1000f;

        // Bullets
        public const int numBulletsItemMunitionGun1 = 10;
        public const int numBulletsItemMunitionGun2 = 10;
        public const int numBulletsItemMissile = 10;

        public const float alturaYSpawnBulletPlayer = 1f;
        /// <summary>
        /// At 1.8 this is larger than the 1.3 of distBulletSeguridadAutodisparo below.
        /// </summary>
        public const float distBulletPersonaje = 1.8f;
        public const float distBulletSeguridadAutodisparo = 1.3f;
        public const float velocidadBulletTipo1 = 30f;
        public const float velocidadBulletTipo2 = 80f;
        public const float velocidadBulletTipo4 = 70f;
        public const float velocidadBulletTipo5 = 40f;
        public const float velocidadBulletTipo6 = 20f;
        /// <summary>
        /// Walk speeds fall from player 1 to 3 (2.8, 2.1, 1.9), as do run speeds (7, 5.8, 5); run
        /// is 2.5 times walk for player 1.
        /// </summary>
        public const float velocidadPlayer1Walk = 2.8f;
        public const float velocidadPlayer2Walk = 2.1f;
        public const float velocidadPlayer3Walk = 1.9f;
        public const float velocidadPlayer1Run = 7f;
        public const float velocidadPlayer2Run = 5.8f;
        public const float velocidadPlayer3Run = 5f;
        public const float velocidadHologramaWalk = 3f;
        public const float velocidadHologramaRun = 7f;
        /// <summary>
        /// 25 is more than three times the fastest normal run speed of 7.
        /// </summary>
        public const float velocidadPlayerSuperRun = 25f;
        public const float cantidadEnergiaPerdidaImpactoBulletTipo1 = 10f;
        public const float cantidadEnergiaPerdidaImpactoBulletTipo2 = 2f;
        public const float cantidadEnergiaPerdidaImpactoBulletTipo4 = 20f;
        public const float cantidadEnergiaPerdidaImpactoBulletTipo5 = 10f;
        public const float cantidadEnergiaPerdidaImpactoLanza = 10f;

        // Misiles.
        public const float tiempoRecargaMetralleta = 0.3f;

        // Finish.
        public const float distanciaAproximacion = 1.1f;
        public const float tiempoAnimacionFinal = 5f;

        // Ascensores.
        public const float velocidadMaximaAscensor = 20f;
        /// <summary>
        /// Together with velocidadMaximaAscensor this gives a range of 0.2 to 20.
        /// </summary>
        public const float velocidadMinimaAscensor = 0.2f;
        public const float factorAceleracionAscensor = 0.2f;

        // Puntuacion.
        public const int numPuntosMaximo = 300;
        /// <summary>
        /// At 2 per tic, 150 tics add up to numPuntosMaximo of 300.
        /// </summary>
        public const int energiaRestadaEnCadaTic = 2;

        // Cheese
        public const int distanciaAlcanceQueso = 12;

        // Enemies.
        public const float velocidadEnemyWalk = 3f;
        public const float velocidadEnemyWalkSigilo = 2f;
        public const float velocidadEnemyRun = 6f;
        public const float velocidadEnemyRotacion = 1000f;
        public const float distanciaAtaqueCercano = 1.5f;
        public const float velocidadRotacionReview = 10f;
        public const float tiempoReviewFullState = 5f;
        public const float tiempoComiendoQueso = 8f;
        public const float distanciaAproximacionQueso = 1.25f;

        public const float tiempoRecargaMetralletaEnemigos = 1f;
        public const float distanciaMinimaDisparo = 5f;
        public const float distanciaMinimaAlcacanzarPunto = 0.2f;
        public const float tiempoNoticeEnemigos1 = 1f;
        public const float tiempoNoticeEnemigos2 = 0.5f;

        public const float energiaPerdidaAtaquePlayerCortaDistancia = 10f;

        // Hamelin.
        public const float distanciaSeguimientoPlayerHamelin = 1.8f;
        /// <summary>
        /// Declared float though the value is a whole count, so any arithmetic with it yields
        /// float; for example 7 / numEnemigosPorFilaHamelin is about 2.33 rather than 2.
        /// </summary>
        public const float numEnemigosPorFilaHamelin = 3;
        public const float distanciaMaximaAlcanceHead = 20f;
        public const float variacionMaximaAlturaHead = 8f;

        // Holograma.
        public const float distanciaSeguimientoPlayerHolograma = 1.8f;
        public const float radioDeteccionHolograma = 100f;

        // Turret.
        public const int numeroMaximoTorretas = 5;
        public const float tiempoVidaTorrecta = 5f;

        // Carpet Bomb
        public const float duracionTiempoCarpetBomb = 5f;
        /// <summary>
        /// 25 times duracionTiempoCarpetBomb of 5 is 125.
        /// </summary>
        public const int carpetBombsPerSec = 25;
        public const float directBombHitdmg = 50f;
        public const float radiusExplosionBomb = 1.5f;
        public const float alturaCarpetBomb = 15f;

        // Boss
        public const float tiempoEsperaAparicionEspiritu = 2f;
        public const float vidaQuitadaGolpeMazoBoss = 10f;
        public const float tiempoBossStun = 8f;
        public const float tiempoBossSentado = 12f;
        public const float vidaQuitadaPorLanzaLlamas = 0.5f;
        public const float vidaQuitadaPorGas = 0.25f;

    }

    /// <summary>
    /// Media is 0, the default value of this type.
    /// </summary>
    public enum tipoColumna
    {
        Media,
        Grande,
        Top
    }

    /// <summary>
    /// None is 0, so default(tipoItem) and an unset field are None; later members count up from it,
    /// Missile being 22 and Aleatorio23 being 29. Unity serializes enum fields by number, so
    /// inserting a member shifts the meaning of saved values after it.
    /// </summary>
    public enum tipoItem
    {
        None,
        Teletransported,
        Gun1,
        FastRun,
        Invisible,
        Bottle,
        CampoCurativo,
        Gun2,
        Hipnosis,
        Cheese,
        Jump,
        Hamelin,
        BombGas,
        Cepo,
        Fly,
        Piedra,
        CarpetBomb,
        Key,
        AcoplarDesacoplar,
        Holograma,
        Torreta,
        PunchGround,
        Missile,
        Aleatorio0,
        Aleatorio1,
        Aleatorio2,
        Aleatorio3,
        Aleatorio12,
        Aleatorio13,
        Aleatorio23
    }

    /// <summary>
    /// None is 0, so a new value of this type starts as None.
    /// </summary>
    public enum estadoDeLaPiedra
    {
        None,
        encimaDelPlayer,
        enElAire,
        enElSuelo
    }

    /// <summary>
    /// Shares member names with tipoTiroParabolico but the numbers differ, Piedra being 3 here and
    /// 4 there, so casting one to the other by number does not map by name.
    /// </summary>
    public enum tipoObjLanzado
    {
        None,
        Queso,
        BombaGas,
        Piedra,
        Head
    }

    public enum tipoTiroParabolico
    {
        None,
        Queso,
        BombaGas,
        Salto,
        Piedra,
        Levitacion
    }

    /// <summary>
    /// Codes that recibeInteraccion of the enemy NPCController takes.
    /// </summary>
    public enum tipoEnemyInteraction
    {
        /// <summary>
        /// The explicit 8 means casting the int 8 yields Bomb; no other number has a name.
        /// </summary>
        Bomb = 8
    }

    /// <summary>
    /// Camera, player and slot indexes and GUI bar divisors of PlayStateScene2_2.
    /// </summary>
    static class Contantes
    {
        /// <summary>
        /// Camera and player ids start at 1, while slot ids start at 0.
        /// </summary>
        public const int CAMERA_PLAYER_1 = 1;
        public const int CAMERA_PLAYER_2 = 2;
        public const int CAMERA_PLAYER_3 = 3;
        public const int PLAYER_1 = 1;
        public const int PLAYER_2 = 2;
        public const int PLAYER_3 = 3;
        public const int SLOT_0 = 0;
        public const int SLOT_1 = 1;
        public const int SLOT_2 = 2;
        public const int SLOT_3 = 3;
        public const int HAMELIN_0_SEGUIDORES = 0;
        /// <summary>
        /// Both are float, so dividing an int by them gives a float result; 7 / QUINCE_ENERGIAS is
        /// about 0.47 rather than 0.
        /// </summary>
        public const float CEM_PORCENTAJE = 100f;
        public const float QUINCE_ENERGIAS = 15f;
    }
}
