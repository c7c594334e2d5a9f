/*
 * Holds checkpoint state for the current map in static fields. Events recorded with addEvent wait
 * in a pending list until save commits them, while addPermanentEvent commits immediately, and
 * contains checks only committed events. init must run when a map loads: a new map id clears
 * everything, and the same id keeps committed events but discards pending ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class SavePoint{

	public static uint statueId;
	public static Vector3 statuePos;
	static string mapId = string.Empty;
	public static int numLifes;
	public static int key;
	public static int numCaps;

	static List<uint> lEvents 		= new List<uint>();
	static List<uint> lNewEvents 	= new List<uint>();

	public static void init(string mapId){
		if(SavePoint.mapId != mapId){
			SavePoint.mapId = mapId;
			statueId = 0;
			numLifes = 0;
			key = 0;
			numCaps = 0;
			lEvents.Clear();
			lNewEvents.Clear();
			StatsCurrent.init(true);
			SceneScriptManager.onInitMap(true);
		}else if(SavePoint.mapId == mapId){
			lNewEvents.Clear();
			StatsCurrent.init(statueId == 0);
			SceneScriptManager.onInitMap(statueId == 0);
		}
	}

	public static void save(uint statueId, int lifes, int key){
		SavePoint.statueId = statueId;
		numLifes = lifes;
		SavePoint.key = key;
		lEvents.AddRange(lNewEvents);
		lNewEvents.Clear();
	}

	/// <summary>
	/// True when there are no pending events.
	/// </summary>
	public static bool wasSaved{ get{return lNewEvents.Count == 0;}}

	//Salva o evento na SavePoint
	public static void addEvent(uint id, uint slot = 0){
		// Id 0 never gets recorded or matched, so objects whose id is unset take no part in
		// saving.
		if(id == 0) return;
		// Events are stored as the sum id + slot, e.g. id 40 with slot 2 is stored as 42, which is
		// the same value as id 42 with slot 0.
		lNewEvents.Add(id + slot);
	}

	//Salva o evento permanentemente
	public static void addPermanentEvent(uint id, uint slot = 0){
		if(id == 0) return;
		lEvents.Add(id + slot);
	}

	//Verifica se contém este evento
	public static bool contains(uint id, uint slot = 0){
		if(id == 0) return false;
		return lEvents.Contains(id + slot);
	}
}
