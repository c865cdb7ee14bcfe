/*
 * Produces smoothly varying pseudo-random values driven by Time.time, sampled from one lazily
 * created FractalNoise instance.
 */
using UnityEngine;

//Clase usada para conseguir una aleatoriedad en el vector de rebote
public class SmoothRandom
{
					public static Vector3 GetVector3( float speed )
						{
							// Time is scaled by 0.01 times speed, so speed 10 at 5 seconds gives
							// 0.5; the three axes differ only in the second argument.
							float s = Time.time * 0.01f * speed;
							
							return new Vector3
							(
								Get().HybridMultifractal( s, 15.73f, 0.58f ),
								Get().HybridMultifractal( s, 63.94f, 0.58f ),
								Get().HybridMultifractal( s,  0.20f, 0.58f )
							);
						}
					
					
					
					public static float Get( float speed )
						{
							float s = Time.time * 0.01f * speed;
						
							// The single-value variant scales time by a further 0.01, so at the
							// same speed it changes a hundred times slower than GetVector3.
							return Get().HybridMultifractal(s * 0.01f, 15.7f, 0.65f);
						}
						
						
						
					private static FractalNoise s_Noise = null;
					
					private static FractalNoise Get()
						{
							// Created on the first call and shared by every caller after that.
							if (s_Noise == null)
								s_Noise = new FractalNoise( 1.27f, 2.04f, 8.36f );
								
							return s_Noise;
						}
}
