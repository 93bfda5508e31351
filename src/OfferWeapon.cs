/*
 * Inspector data for one offer: sprite, shown prices, unlocked weapon, in-app id.
 */
using UnityEngine;

public class OfferWeapon : MonoBehaviour {
    public Sprite weaponSprite;
    public float OldPrice;
    public float NewPrice;
    public Weapon ReferencedWeapon;
    public string InAppId;
}
