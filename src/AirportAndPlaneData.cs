/*
 * Static tables of per-airport and per-plane data, with no instance behavior. The airport arrays
 * each have 13 entries and share one index, so airportName[i], airportPos[i],
 * planeInitAngleOnAirport[i], planeInitPosOnAirport[i] and targetPos[i] describe the same airport.
 * Adding or reordering an airport means changing every one of these arrays together.
 */
using UnityEngine;

public class AirportAndPlaneData : MonoBehaviour
{
		public static string[] airportName = new string[]
		{
				"Madrid",
				"Beijing",
				"Dubai",
				"Atlanta",
				"Seychelles",
				"Munich",
				"Tokyo",
				"London",
				"Tahiti",
				"Santorini",
				"Mauritius",
				"Palau",
				"Guam"
		};

		/// <summary>
		/// Airport reference points on the ground plane; every Y value is 0.
		/// </summary>
		public static Vector3[] airportPos = new Vector3[]
		{
				
				new Vector3(00000.0f, 0.0f, 00000.0f),
				new Vector3(39311.0f, 0.0f, 00000.0f),
				new Vector3(26612.0f, 0.0f, -43577.0f),
				new Vector3(-34042.0f, 0.0f, 38552.0f),
				new Vector3(10017.0f, 0.0f, -62754.0f),
				new Vector3(01427.0f, 0.0f, 40423.0f),
				new Vector3(-01724.0f, 0.0f, -36639.0f),
				new Vector3(-23977.0f, 0.0f, 07909.0f),
				new Vector3(13388.0f, 0.0f, -21933.0f),
				new Vector3(-19551.0f, 0.0f, -20526.0f),
				new Vector3(19936.0f, 0.0f, 23708.0f),
				new Vector3(-02051.0f, 0.0f, 21897.0f),
				new Vector3(-21032.0f, 0.0f, 53644.0f)
		};
		
		/// <summary>
		/// The two plane name lists are separate tables, 12 entries each.
		/// </summary>
		public static string[] BattlePlaneName = new string[]
		{
				"F18",
				"F22",
				"Y20",
				"Ef2000",
				"Su35",
				"F35",
				"V22",
				"F117",
				"P47",
				"SpacePlane",
				"B2",
				"BlackSwift"
		};

		public static string[] PassengerplaneName = new string[]
		{
				"SR-22",
				"Legacy650",
				"B737",
				"A330",
				"B767",
				"A340",
				"B777",
				"A350",
				"B787",
				"A380",
				"A400",
				"Concorde"
		};

	
		/// <summary>
		/// Starting rotation per airport as Euler angles; only yaw varies.
		/// </summary>
		public static Vector3[] planeInitAngleOnAirport = new Vector3[]
		{
				//马德里
				UnityEngine.Vector3.zero,
				//北京
				new UnityEngine.Vector3(0.0f, 10.0f, 0.0f),
				//迪拜
				UnityEngine.Vector3.zero,
				//亚特兰大
				UnityEngine.Vector3.zero,
				//塞舌尔
				new UnityEngine.Vector3(0.0f, -2.7f, 0.0f),
				//慕尼黑
				new UnityEngine.Vector3(0.0f, 180.0f, 0.0f),
				//东京
				new UnityEngine.Vector3(0.0f, 38.5f, 0.0f),
				//伦敦
				new UnityEngine.Vector3(0.0f, 217.0f, 0.0f),
				//大溪地
				new UnityEngine.Vector3(0.0f, -2.7f, 0.0f),
				//圣托里尼
				new UnityEngine.Vector3(0.0f, -2.7f, 0.0f),
				//毛里求斯
				new UnityEngine.Vector3(0.0f, -2.7f, 0.0f),
				//帕劳
				new UnityEngine.Vector3(0.0f, -2.7f, 0.0f),
				//关岛
				new UnityEngine.Vector3(0.0f, -2.7f, 0.0f),
		};

		/// <summary>
		/// Spawn position per airport; the Y value sets the start height above the runway surface.
		/// </summary>
		public static Vector3[] planeInitPosOnAirport = new Vector3[]
		{
				//马德里
				new Vector3(-2788.0f, 55, -08159.0f),	
				//北京
				new Vector3(39668.0f, 07.0f, 00691.0f),	
				//迪拜
				new Vector3(26378.0f, 13.7f, -45585.0f),	
				//亚特兰大
				new Vector3(-34971.0f, 20.0f, 37813.0f),	
				//塞舌尔
				new Vector3(10017.0f, 316.5f, -63144.0f),	
				//慕尼黑
				new Vector3(00385.0f, 38.2f, 39290.0f),	
				//东京
				new Vector3(-00044.0f, 70.3f, -40262.0f),
				//伦敦
				new Vector3(-21490.0f, 15.0f, 09437.0f),	
				//大溪地
				new Vector3(13392.0f, 316.5f, -22376.0f),	
				//圣托里尼
				new Vector3(-19551.0f, 316.5f, -20927.0f),	
				//毛里求斯
				new Vector3(19936.0f, 316.5f, 23420.0f),	
				//帕劳
				new Vector3(-02051.0f, 316.5f, 21638.0f),	
				//关岛
				new Vector3(-21032.0f, 316.5f, 53319.0f),	
				
		};

		/// <summary>
		/// Matches planeInitPosOnAirport in X and Z; only some heights differ slightly.
		/// </summary>
		public static Vector3[] targetPos = new Vector3[]
		{
				//马德里
				new Vector3(-2788.0f, 55, -08159.0f),	
				//北京
				new Vector3(39668.0f, 11.7f, 00691.0f),	
				//迪拜
				new Vector3(26378.0f, 13.7f, -45585.0f),	
				//亚特兰大
				new Vector3(-34971.0f, 23.2f, 37813.0f),	
				//塞舌尔
				new Vector3(10017.0f, 320.5f, -63144.0f),	
				//慕尼黑
				new Vector3(00385.0f, 40.5f, 39290.0f),	
				//东京
				new Vector3(-00044.0f, 70.3f, -40262.0f),
				//伦敦
				new Vector3(-21490.0f, 14.3f, 09437.0f),	
				//大溪地
				new Vector3(13392.0f, 320.5f, -22376.0f),	
				//圣托里尼
				new Vector3(-19551.0f, 320.5f, -20927.0f),	
				//毛里求斯
				new Vector3(19936.0f, 320.5f, 23420.0f),	
				//帕劳
				new Vector3(-2051.0f, 320.5f, 21638f),	
				//关岛
				new Vector3(-21032.0f,320.5f, 53319.0f),	
				
		};
}
