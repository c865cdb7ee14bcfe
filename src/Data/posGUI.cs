/*
 * Value type pairing a GUI screen rectangle with an active flag.
 */
using UnityEngine;

namespace Assets.Code.Data
{
	public struct posGUI
	    {
		public Rect rect ; 
		public bool activo ;
	    } ;
	    
	    
	    
}
