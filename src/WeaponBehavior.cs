/*
 * Holds only the nested weapon-type enum, Sniper or Assault.
 */
using UnityEngine;

public class WeaponBehavior : MonoBehaviour {
	public enum WeaponTypeEnum { Sniper, Assault }
}
