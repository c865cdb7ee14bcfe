using UnityEngine;

namespace Host
{
    // The level builders' part for what the characters act on.
    public static partial class Escenas
    {
        static void Interaccion1() {  }
        static void Interaccion2() {  }
        static void InteraccionTutorial() {  }
    }
}
