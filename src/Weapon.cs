/*
 * Keeps one weapon's upgrade levels, stat values, unlock flag and primary or secondary slot in
 * PlayerPrefs. Each key is WeaponIndex followed by a fixed name, so instances with the same index
 * share one set of keys. Awake seeds missing stats from the inspector values and restores the
 * slot, then UpdateStats copies the stored values into the fields; Start repeats that load and
 * then saves. The Increase, Set and FullUpgradeMe methods write PlayerPrefs first, and where they
 * change stats they call UpdateStats so the fields follow storage. Update separately lets a touch
 * drag or mouse drag pan the camera tagged WeaponHudCamera.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Weapon : MonoBehaviour
{
    public int Price_Cash;
    public int   Price_Gold;
    /// <summary>
    /// Target stat values that FullUpgradeMe writes, after Utils.Round, into the stored Default
    /// stats.
    /// </summary>
    public float totalDamage;
    public float totalAccuracy;
    public float totalClipsize;
    public float totalZoom;

    public float EachUpgradeLevelCash;
    public float EachUpgradeLevelGold;

    public float TotalUpgradeCash;
    public float TotalUpgradeGold;

    public enum WeaponPrimarySecondaryStatus {
        Primary,
        Secondary,
        None
    };

    [System.Serializable]
    public class Attributes {

        public float Damage;
        public float Accuracy;
        public float Zoom;
        public float ClipSize;
    };

    [System.Serializable]
    public class UpgradePriceClass {

        public int Cash;
        public int Gold;
    }

    /// <summary>
    /// The Get...MaxUpgradeLevel methods return the length of these arrays, so resizing one in the
    /// inspector changes that part's maximum level; with the initializers each length is 5.
    /// </summary>
    public Attributes[] AmmoButtonAttribs   = new Attributes[5];
    public Attributes[] BarrelButtonAttribs = new Attributes[5];
    public Attributes[] MuzzleButtonAttribs = new Attributes[5];
    public Attributes[] StockButtonAttribs  = new Attributes[5];
    public Attributes[] SightsButtonAttribs = new Attributes[5];

    public UpgradePriceClass[] AmmoUpgradePrices   = new UpgradePriceClass[5];
    public UpgradePriceClass[] BarrelUpgradePrices = new UpgradePriceClass[5];
    public UpgradePriceClass[] MuzzleUpgradePrices = new UpgradePriceClass[5];
    public UpgradePriceClass[] StockUpgradePrices  = new UpgradePriceClass[5];
    public UpgradePriceClass[] SightsUpgradePrices = new UpgradePriceClass[5];

    public WeaponBehavior.WeaponTypeEnum WeaponType;
    public WeaponPrimarySecondaryStatus WeaponStatus;

    public int WeaponIndex;

    public bool isUnlocked;

    /// <summary>
    /// Cached copies of the stored levels, refreshed only by UpdateStats; the Get and Increase
    /// methods read and write PlayerPrefs directly instead of these fields.
    /// </summary>
    int Level_Ammo;
    int Level_Barrel;
    int Level_Muzzle;
    int Level_Stock;
    int Level_Thermal;

    /// <summary>
    /// The inspector values act as seed data: Awake writes each one into PlayerPrefs only when the
    /// stored value reads as 0, and UpdateStats then overwrites the field with the stored value.
    /// </summary>
    public float DefaultDamage;
    public float DefaultAccuracy;
    public float DefaultZoom;
    public float DefaultClipSize;
    public float DefaultThermal;

    public void ShowSpecs () {
      
    }

    public int GetAmmoMaxUpgradeLevel () {
        return AmmoButtonAttribs.Length;
    }

    public int GetBarrelMaxUpgradeLevel () {
        return BarrelButtonAttribs.Length;
    }

    public int GetMuzzleMaxUpgradeLevel () {
        return MuzzleButtonAttribs.Length;
    }

    public int GetStockMaxUpgradeLevel () {
        return StockButtonAttribs.Length;
    }

    public int GetSightMaxUpgradeLevel () {
        return SightsButtonAttribs.Length;
    }

    /// <summary>
    /// Uses &gt;= because the stored level can pass the maximum: the Increase methods never cap it,
    /// and FullUpgradeMe writes 5 whatever the array length is.
    /// </summary>
    public bool IsAmmoUpgradeFull () {
        return GetCurrentAmmoUpgradeLevel () >= GetAmmoMaxUpgradeLevel ();
    }

    public bool IsBarrelUpgradeFull () {
        return GetCurrentBarrelUpgradeLevel () >= GetBarrelMaxUpgradeLevel ();
    }

    public bool IsMuzzleUpgradeFull () {
        return GetCurrentMuzzleUpgradeLevel () >= GetMuzzleMaxUpgradeLevel ();
    }

    public bool IsStockUpgradeFull () {
        return GetCurrentStockUpgradeLevel () >= GetStockMaxUpgradeLevel ();
    }

    public bool IsSightUpgradeFull () {
        return GetCurrentSightsUpgradeLevel () >= GetSightMaxUpgradeLevel ();
    }

    public int GetCurrentAmmoUpgradeLevel () {
        // The key is the index followed by the name, so WeaponIndex 3 gives "3Level_Ammo"; a
        // missing key gives level 0.
        return PlayerPrefs.GetInt (WeaponIndex + "Level_Ammo", 0);
    }

    public int GetCurrentBarrelUpgradeLevel () {
        return PlayerPrefs.GetInt (WeaponIndex + "Level_Barrel", 0);
    }

    public int GetCurrentMuzzleUpgradeLevel () {
        return PlayerPrefs.GetInt (WeaponIndex + "Level_Muzzle", 0);
    }

    public int GetCurrentStockUpgradeLevel () {
        return PlayerPrefs.GetInt (WeaponIndex + "Level_Stock", 0);
    }

    public int GetCurrentSightsUpgradeLevel () {
        return PlayerPrefs.GetInt (WeaponIndex + "Level_Sight", 0);
    }

    public bool IsFullyUpgraded () {
        // Compares every part against a fixed 5 rather than the array lengths. It reads without a
        // default, which PlayerPrefs treats as 0, so any part that was never upgraded makes the
        // result false.
        if (PlayerPrefs.GetInt (WeaponIndex+"Level_Ammo") >= 5 && 
            PlayerPrefs.GetInt (WeaponIndex+"Level_Barrel") >= 5 &&
            PlayerPrefs.GetInt (WeaponIndex+"Level_Muzzle") >= 5 &&
            PlayerPrefs.GetInt (WeaponIndex+"Level_Stock") >= 5 &&
            PlayerPrefs.GetInt (WeaponIndex+"Level_Sight") >= 5) {

            Debug.Log (" ***** Weapon is Fully Ugraded");
            return true;
        } 

         return false;
    }

    public void IncreaseAmmoUpgradeLevel () {
        // Reads the level, adds one and writes it back with no upper bound, so a stored 2 becomes
        // 3. Save makes the change outlast an app exit, but the cached level fields stay stale
        // until UpdateStats runs.
        PlayerPrefs.SetInt (WeaponIndex + "Level_Ammo", PlayerPrefs.GetInt (WeaponIndex + "Level_Ammo", 0) + 1);
        PlayerPrefs.Save ();
    }

    public void IncreaseBarrelUpgradeLevel () {
        PlayerPrefs.SetInt (WeaponIndex + "Level_Barrel", PlayerPrefs.GetInt (WeaponIndex + "Level_Barrel", 0) + 1);
        PlayerPrefs.Save ();
    }

    public void IncreaseMuzzleUpgradeLevel () {
        PlayerPrefs.SetInt (WeaponIndex + "Level_Muzzle", PlayerPrefs.GetInt (WeaponIndex + "Level_Muzzle", 0) + 1);
        PlayerPrefs.Save ();
    }

    public void IncreaseStockUpgradeLevel () {
        PlayerPrefs.SetInt (WeaponIndex + "Level_Stock", PlayerPrefs.GetInt (WeaponIndex + "Level_Stock", 0) + 1);
        PlayerPrefs.Save ();
    }

    public void IncreaseSightUpgradeLevel () {
        PlayerPrefs.SetInt (WeaponIndex + "Level_Sight", PlayerPrefs.GetInt (WeaponIndex + "Level_Sight", 0) + 1);
        PlayerPrefs.Save ();
    }


    public float GetWeaponDefaultDamageValue () {
        // The assignment inside the call reloads the field from storage before rounding, so the
        // field keeps the unrounded stored value and the caller gets the Utils.Round result; a
        // missing key gives 0.
        return Utils.Round(DefaultDamage = PlayerPrefs.GetFloat(WeaponIndex + "DefaultDamage"), 2);
    }

    public float GetWeaponDefaultAccuracyValue () {
        return Utils.Round(DefaultAccuracy = PlayerPrefs.GetFloat(WeaponIndex + "DefaultAccuracy"), 2);
    }

    public float GetWeaponDefaultZoomValue () {
        return Utils.Round(DefaultZoom = PlayerPrefs.GetFloat(WeaponIndex + "DefaultZoom"), 2);
    }

    public float GetWeaponDefaultClipSizeValue () {
        return Utils.Round(DefaultClipSize = PlayerPrefs.GetFloat(WeaponIndex + "DefaultClipSize"), 2);
    }

    public float GetWeaponDefaultThermalValue () {
        return Utils.Round(DefaultThermal = PlayerPrefs.GetFloat(WeaponIndex + "DefaultThermal"), 2);
    }

    /// <summary>
    /// Writes the totals as the stored stats, sets every part level to 5 and marks the weapon
    /// unlocked, saves once, then reloads the fields. Thermal is not written, so it keeps whatever
    /// value is already stored.
    /// </summary>
    public void FullUpgradeMe () {

        PlayerPrefs.SetFloat (WeaponIndex + "DefaultDamage", Utils.Round(totalDamage,2));
        PlayerPrefs.SetFloat (WeaponIndex + "DefaultAccuracy", Utils.Round(totalAccuracy, 2));
        PlayerPrefs.SetFloat (WeaponIndex + "DefaultZoom", Utils.Round(totalZoom, 2));
        PlayerPrefs.SetFloat (WeaponIndex + "DefaultClipSize", Utils.Round(totalClipsize, 2));

        PlayerPrefs.SetInt (WeaponIndex + "Level_Ammo", 5);
        PlayerPrefs.SetInt (WeaponIndex + "Level_Barrel", 5);
        PlayerPrefs.SetInt (WeaponIndex + "Level_Muzzle", 5);
        PlayerPrefs.SetInt (WeaponIndex + "Level_Stock", 5);
        PlayerPrefs.SetInt (WeaponIndex + "Level_Sight", 5);

        PlayerPrefs.SetInt (WeaponIndex+"unlocked", 1);
        PlayerPrefs.Save ();
        isUnlocked = true;
        UpdateStats ();
    }

    /// <summary>
    /// Adds value_ to the current field instead of replacing it, so a negative value lowers the
    /// stat. For example, DefaultDamage 10 with value_ 2.5 is rounded and stored as 12.5, and
    /// UpdateStats then reloads all five stats from storage.
    /// </summary>
    public void SetWeaponDefaultDamageValue (float value_) {
        DefaultDamage += value_;
        DefaultDamage = Utils.Round (DefaultDamage, 2);
        PlayerPrefs.SetFloat (WeaponIndex + "DefaultDamage", DefaultDamage);
        PlayerPrefs.Save ();

        UpdateStats ();
    }

    public void SetWeaponDefaultAccuracyValue (float value_) {
        DefaultAccuracy += value_;
        DefaultAccuracy = Utils.Round (DefaultAccuracy, 2);
        PlayerPrefs.SetFloat (WeaponIndex + "DefaultAccuracy", DefaultAccuracy);
        PlayerPrefs.Save ();

        UpdateStats ();
    }
    public void SetWeaponDefaultZoomValue (float value_) {
        DefaultZoom += value_;
        DefaultZoom = Utils.Round (DefaultZoom, 2);
        PlayerPrefs.SetFloat (WeaponIndex + "DefaultZoom", DefaultZoom);
        PlayerPrefs.Save ();

        UpdateStats ();
    }

    public void SetWeaponDefaultClipSizeValue (float value_) {
        DefaultClipSize += value_;
        DefaultClipSize = Utils.Round (DefaultClipSize, 2);
        PlayerPrefs.SetFloat (WeaponIndex + "DefaultClipSize", DefaultClipSize);
        PlayerPrefs.Save ();

        UpdateStats ();
    }

    public void SetWeaponDefaultThermalValue (float value_) {
        DefaultThermal += value_;
        DefaultThermal = Utils.Round (DefaultThermal, 2);
        PlayerPrefs.SetFloat (WeaponIndex + "DefaultThermal", DefaultThermal);
        PlayerPrefs.Save ();

        UpdateStats ();
    }

    /// <summary>
    /// Only ever sets the unlocked key to 1 and never clears it, so an earlier unlock stays stored
    /// even while isUnlocked is false.
    /// </summary>
    void OnEnable()
    {
        if (isUnlocked ) {
            PlayerPrefs.SetInt (WeaponIndex + "unlocked", 1);
            PlayerPrefs.Save ();
        }
    }

    void Awake()
    {
        // The status starts as None, so a weapon with neither flag stored stays unassigned. If
        // both flags are 1, primary wins, and SetStatus rewrites both keys to match.
        WeaponStatus = WeaponPrimarySecondaryStatus.None;
        if (PlayerPrefs.GetInt(WeaponIndex + "primary",0) == 1)
        {
            SetStatus(WeaponPrimarySecondaryStatus.Primary);
           
        }
        else
        {
            if (PlayerPrefs.GetInt(WeaponIndex + "secondary",0) == 1)
            {
                SetStatus(WeaponPrimarySecondaryStatus.Secondary);
            }
        }

        // A stored 0 looks the same as a missing key, so a stat saved as exactly 0 is replaced by
        // the inspector value on every Awake. These writes are not saved here; the Save in Start
        // writes them to disk.
        if (PlayerPrefs.GetFloat (WeaponIndex + "DefaultDamage", 0) == 0) {
            PlayerPrefs.SetFloat (WeaponIndex + "DefaultDamage", DefaultDamage);
        }

        if (PlayerPrefs.GetFloat (WeaponIndex + "DefaultAccuracy", 0) == 0) {
            PlayerPrefs.SetFloat (WeaponIndex + "DefaultAccuracy", DefaultAccuracy);
        }

        if (PlayerPrefs.GetFloat (WeaponIndex + "DefaultZoom", 0) == 0) {
            PlayerPrefs.SetFloat (WeaponIndex + "DefaultZoom", DefaultZoom);
        }

        if (PlayerPrefs.GetFloat (WeaponIndex + "DefaultClipSize", 0) == 0) {
            PlayerPrefs.SetFloat (WeaponIndex + "DefaultClipSize", DefaultClipSize);
        }

        if (PlayerPrefs.GetFloat (WeaponIndex + "DefaultThermal", 0) == 0) {
            PlayerPrefs.SetFloat (WeaponIndex + "DefaultThermal", DefaultThermal);
        }

        UpdateStats();
    }

    /// <summary>
    /// Runs after Awake, so the stats are loaded a second time and the seed values written in Awake
    /// are saved here.
    /// </summary>
    void Start () {
        UpdateStats ();

        PlayerPrefs.Save ();
    }

    public void SetStatus(WeaponPrimarySecondaryStatus status)
    {

        // Keeps the two flags exclusive: each case writes both keys, so at most one of them is 1
        // and Awake can restore the slot without ambiguity. A value outside the three members
        // matches no case, changes nothing and still saves.
        switch (status)
        {
            case WeaponPrimarySecondaryStatus.Primary:
                PlayerPrefs.SetInt(WeaponIndex + "primary", 1);
                PlayerPrefs.SetInt(WeaponIndex + "secondary", 0);
                WeaponStatus = WeaponPrimarySecondaryStatus.Primary;
                break;
            case WeaponPrimarySecondaryStatus.Secondary:
                PlayerPrefs.SetInt(WeaponIndex + "primary", 0);
                PlayerPrefs.SetInt(WeaponIndex + "secondary", 1);
                WeaponStatus = WeaponPrimarySecondaryStatus.Secondary;
                break;
            case WeaponPrimarySecondaryStatus.None:
                PlayerPrefs.SetInt(WeaponIndex + "primary", 0);
                PlayerPrefs.SetInt(WeaponIndex + "secondary", 0);
                WeaponStatus = WeaponPrimarySecondaryStatus.None;
                break;
        }
        PlayerPrefs.Save ();
    }

    /// <summary>
    /// The stat reads have no default, so missing keys load as 0. Any field change that was not
    /// written to PlayerPrefs is replaced by the stored value.
    /// </summary>
    public void UpdateStats () {

        DefaultDamage = PlayerPrefs.GetFloat (WeaponIndex + "DefaultDamage");
        DefaultAccuracy = PlayerPrefs.GetFloat (WeaponIndex + "DefaultAccuracy");
        DefaultZoom = PlayerPrefs.GetFloat (WeaponIndex + "DefaultZoom");
        DefaultClipSize = PlayerPrefs.GetFloat (WeaponIndex + "DefaultClipSize");
        DefaultThermal = PlayerPrefs.GetFloat (WeaponIndex + "DefaultThermal");

        Level_Ammo = PlayerPrefs.GetInt (WeaponIndex + "Level_Ammo", 0);
        Level_Barrel = PlayerPrefs.GetInt (WeaponIndex + "Level_Barrel", 0);
        Level_Muzzle = PlayerPrefs.GetInt (WeaponIndex + "Level_Muzzle");
        Level_Stock = PlayerPrefs.GetInt (WeaponIndex + "Level_Stock", 0);
        Level_Thermal = PlayerPrefs.GetInt (WeaponIndex + "Level_Thermal", 0);
    }

    Camera cam;

    /// <summary>
    /// Divisors for the drag distance in pixels; a larger value pans the camera less per pixel.
    /// </summary>
    public float xOffset = 10;
    public float yOffset = 100;

    bool isTouchDown;
    /// <summary>
    /// Hold the last pointer position between calls; inside OnTouchMoved they briefly hold the
    /// per-move delta instead.
    /// </summary>
    float sx;
    float sy;
    float rotationX, rotationY;

    RaycastHit hit;
    Ray ray;
    float tStart;
    float tFinal;

    void Update()
    {
      
        // The global flag gates all camera panning; while it is off, no touch or mouse input is
        // handled.
        if (!GameConstants.isWeaponCameraMovementEnabled) {
            return;
        }

        int touchCount = Input.touchCount;
        // The tag lookup runs every frame, and again on the next step; without a tagged object the
        // rest of the frame is skipped.
        if (GameObject.FindGameObjectWithTag("WeaponHudCamera") == null)
        {
           return;
        }

        if((cam = GameObject.FindGameObjectWithTag("WeaponHudCamera").GetComponent<Camera>()) != null)
        {
            // The ray through the viewport centre is stored in a field; Update itself does not
            // cast it.
            ray = cam.ViewportPointToRay(new Vector3(0.5F, 0.5F, 0));
        }

        for (int touch = 0; touch < touchCount; touch++)
        {

            Touch t = Input.GetTouch(touch);
            // Each touch is routed by its phase. All fingers feed the same sx and sy, so the last
            // touch handled in a frame sets the position.
            if (t.phase == TouchPhase.Began)
            {
                OnTouchDown(t.position);
            }
            
            if (t.phase == TouchPhase.Moved)
            {
                OnTouchMoved(t.position);
            }
            else if (t.phase == TouchPhase.Ended)
            {
                OnTouchUp(t.position);
            }
        }

        // Mouse handling runs only on platforms other than iPhone and Android. Holding Space calls
        // OnTouchDown every frame, which resets the start position and time for as long as the key
        // is held.
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
        {
            // The mouse going down (or Space held)
            if (Input.GetMouseButtonDown(0) || Input.GetKey(KeyCode.Space))
            {
                OnTouchDown(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
            // The mouse moving while still down
            else if (Input.GetMouseButton(0))
            {
                OnTouchMoved(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
            // The mouse let go
            else if (Input.GetMouseButtonUp(0))
            {
                OnTouchUp(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
        }
    }

    #region CAMERA    

    void OnTouchDown(Vector2 touch)
    {
        isTouchDown = true;
        sx = touch.x;
        sy = touch.y;
        tStart = Time.time;
    }

    void OnTouchMoved(Vector2 touch)
    {
        // Turns sx and sy into the delta since the previous call, moves the camera by it, then
        // stores the absolute position back. For example, with a previous x of 200 and a new x of
        // 230, sx becomes 30, the camera moves 30/10 = 3 units on its local x, direction becomes
        // -1, and sx returns to 230.
        sx = touch.x - sx;
        sy = touch.y - sy;
        cam.transform.Translate(sx / xOffset, sy / yOffset, 0.0F);
        if (sx < 0)
            direction = 1;
        else if (sx > 0)
            direction = -1;

        // tFinal moves forward only on horizontal movement, so a purely vertical drag leaves it
        // unchanged.
        if (sx != 0)
            tFinal = Time.time;
        sx = touch.x;
        sy = touch.y;
    }

    bool isInBounds(Rect rect, Vector2 position)
    {
        // Touch y grows upward from the bottom of the screen, while the Rect is tested with y
        // growing downward from the top, so y is flipped; with Screen.height 1080, a touch at y
        // 100 is tested as 980.
        Vector2 pos = new Vector2(position.x, Screen.height - position.y);
        return rect.Contains(pos);
    }

    void OnTouchUp(Vector2 touch)
    {
        // If there was no horizontal move after the latest touch down, tFinal is older than tStart
        // and the difference is zero or negative, so the method returns without clearing
        // isTouchDown.
        float elapsedTime = tFinal - tStart;
        if (elapsedTime <= 0)
        {
            return;
        }
        isTouchDown = false;

    }

    /// <summary>
    /// OnTouchMoved sets this to 1 for a leftward drag and -1 for a rightward one; it stays 0 until
    /// the first horizontal move.
    /// </summary>
    int direction;
    #endregion
}
