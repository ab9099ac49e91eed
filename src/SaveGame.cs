/*
 * Converts the live game session into a serializable SaveGameData snapshot and back, and manages
 * the save files for solo, host and client play. Save copies gc.sessionData and gc.sessionDataBig
 * into SaveGameData, turning items, status effects and colors into their Light forms. It then
 * writes the snapshot through the console, UWP or desktop route. Load with Load2, and LoadClient2
 * with LoadClient3, reverse that path. IsValid, DepleteContinue and Load each have a first step
 * that finds the data and a second step that takes a found flag and an optional data object
 * instead of reading the file itself. Invalidate and CreateSavedGameClient overwrite a save with a
 * record whose invalidate flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.UI;
using System;

/// <summary>
/// A MonoBehaviour, so it can start the coroutines used for delayed invalidation and backups. Every
/// method reaches session state through the single GameController held in gc.
/// </summary>
public class SaveGame : MonoBehaviour
{
    /// <summary>
    /// The shared GameController. Awake caches it, and several public entry points fetch it again
    /// so they do not depend on Awake having run first.
    /// </summary>
    private GameController gc;
    /// <summary>
    /// Set to true together with loadedGame at the end of a successful Load2 or LoadClient3. A load
    /// that fails or finds no file leaves it unchanged.
    /// </summary>
    public bool loadingSavedGame;
    /// <summary>
    /// Marks that session data has been filled from a save. It is set only on success paths and is
    /// never cleared in this class.
    /// </summary>
    public bool loadedGame;
    /// <summary>
    /// Re-entrancy guard for Invalidate. While it is true, further Invalidate calls are ignored
    /// until Invalidate2 resumes at the end of the frame and clears it.
    /// </summary>
    public bool invalidating;
    /// <summary>
    /// Result of the last multiplayer IsValid2 check: true when the saved record has its
    /// multiplayerMode flag set. Single-player checks leave it untouched.
    /// </summary>
    public bool isValidMultiplayerCheck;
    /// <summary>
    /// Set by DepleteContinue2 whenever a save file was found and its continue count was reduced,
    /// whether the save was rewritten or invalidated.
    /// </summary>
    public bool depletedContinue;
    /// <summary>
    /// The continue count left after DepleteContinue2 decremented it. For example, a saved count of
    /// 3 leaves 2 here.
    /// </summary>
    public int continuesAfterDepletion;

    /// <summary>
    /// The last client save record seen. Save fills it on a client, IsValid2 fills it when checking
    /// the client file, and LoadClient2 fills it after reading. LoadClient3 reads it without a null
    /// check, so one of those must run first.
    /// </summary>
    public SaveGameData myClientData;

    /// <summary>
    /// Caches the GameController singleton for later calls. If Awake runs before that singleton
    /// exists, gc stays null until a method that re-fetches it is called.
    /// </summary>
    private void Awake()
    {
        gc = GameController.gameController;
    }
    
    /// <summary>
    /// Rebuilds a full InvItem from its serializable InvItemLight form, field by field, and finally
    /// loads the item's sprite by name. Load2 and LoadClient3 call it for every inventory entry and
    /// equipped slot they restore.
    /// </summary>
    public InvItem GetItem(InvItemLight myItem)
    {
        InvItem savedItem = new InvItem();
        savedItem.itemNetID = myItem.itemNetID;
        savedItem.invItemID = myItem.invItemID;
        savedItem.invItemName = myItem.invItemName;
        savedItem.invItemRealName = myItem.invItemRealName;
        savedItem.invItemDescription = myItem.invItemDescription;
        savedItem.spriteName = myItem.spriteName;
        savedItem.invItemCount = myItem.invItemCount;
        savedItem.equipped = myItem.equipped;
        savedItem.hierarchy = myItem.hierarchy;
        // Any exception from this assignment is swallowed so the rest of the item still converts.
        // The field then keeps whatever new InvItem() gave it. The same pattern repeats for the
        // other optional fields below.
        try
        {
            savedItem.hierarchy2 = myItem.hierarchy2;
        }
        catch
        {

        }
        savedItem.itemValue = myItem.itemValue;
        savedItem.slotNum = myItem.slotNum;
        savedItem.autoSortToolbarSlot = myItem.autoSortToolbarSlot;

        savedItem.initCount = myItem.initCount;
        savedItem.initCountAI = myItem.initCountAI;
        savedItem.rewardCount = myItem.rewardCount;
        savedItem.maxAmmo = myItem.maxAmmo;
        savedItem.lowCountThreshold = myItem.lowCountThreshold;
        savedItem.stackable = myItem.stackable;
        savedItem.stackableContents = myItem.stackableContents;
        savedItem.canRepeatInShop = myItem.canRepeatInShop;
        savedItem.nonStackableInShop = myItem.nonStackableInShop;
        savedItem.specialDamage = myItem.specialDamage;
        savedItem.incendiaryDamage = myItem.incendiaryDamage;
        savedItem.throwDistance = myItem.throwDistance;
        savedItem.throwDamage = myItem.throwDamage;
        try
        {
            savedItem.throwExtraDist = myItem.throwExtraDist;
        }
        catch
        {
        }
        savedItem.touchDamage = myItem.touchDamage;
        savedItem.otherDamage = myItem.otherDamage;
        savedItem.meleeDamage = myItem.meleeDamage;
        savedItem.meleeNoHit = myItem.meleeNoHit;
        savedItem.nonLethal = myItem.nonLethal;
        savedItem.rapidFire = myItem.rapidFire;
        try
        {
            savedItem.shortRangeProjectile = myItem.shortRangeProjectile;
        }
        catch
        {

        }
        try
        {
            savedItem.longerRapidFire = myItem.longerRapidFire;
        }
        catch
        {

        }
        savedItem.noRefills = myItem.noRefills;
        try
        {
            savedItem.cantStoreInATMMachine = myItem.cantStoreInATMMachine;
        }
        catch
        {

        }

        savedItem.itemType = myItem.itemType;
        savedItem.weaponCode = myItem.weaponCode;
        savedItem.specificChunk = myItem.specificChunk;
        savedItem.specificSector = myItem.specificSector;
        savedItem.healthChange = myItem.healthChange;
        savedItem.statusEffect = myItem.statusEffect;
        savedItem.goesInToolbar = myItem.goesInToolbar;
        savedItem.cantBeCloned = myItem.cantBeCloned;
        try
        {
            savedItem.dontAutomaticallySelect = myItem.dontAutomaticallySelect;
        }
        catch
        {

        }
        savedItem.thiefCantSteal = myItem.thiefCantSteal;
        savedItem.dontSelectNPC = myItem.dontSelectNPC;
        savedItem.isWeapon = myItem.isWeapon;
        savedItem.isArmor = myItem.isArmor;
        savedItem.isArmorHead = myItem.isArmorHead;
        savedItem.questItem = myItem.questItem;
        try
        {
            savedItem.questItemCanBuy = myItem.questItemCanBuy;
        }
        catch
        {

        }
        savedItem.permanentHeadPiece = myItem.permanentHeadPiece;
        savedItem.behindHair = myItem.behindHair;
        savedItem.cantShowHair = myItem.cantShowHair;
        savedItem.cantShowHairAtAll = myItem.cantShowHairAtAll;
        savedItem.destroyAtLevelEnd = myItem.destroyAtLevelEnd;
        savedItem.specialMeleeTexture = myItem.specialMeleeTexture;
        savedItem.doSpill = myItem.doSpill;
        savedItem.canHaveStartingOwner = myItem.canHaveStartingOwner;
        savedItem.stealable = myItem.stealable;
        savedItem.treasureVal = myItem.treasureVal;
        try
        {
            savedItem.canHaveExtraAmmo = myItem.canHaveExtraAmmo;
        }
        catch
        {

        }
        savedItem.used = myItem.used;
        savedItem.addedToMoneyCount = myItem.addedToMoneyCount;
        savedItem.noSoundOnAgentHit = myItem.noSoundOnAgentHit;
        savedItem.weaponToBeLoaded = myItem.weaponToBeLoaded;
        savedItem.reactOnTouch = myItem.reactOnTouch;
        savedItem.noShadow = myItem.noShadow;
        savedItem.canCatchFire = myItem.canCatchFire;
        savedItem.rechargingItem = myItem.rechargingItem;
        savedItem.hasCharges = myItem.hasCharges;
        savedItem.startingItem = myItem.startingItem;
        savedItem.canBeUsedOnDoor = myItem.canBeUsedOnDoor;
        savedItem.canBeUsedOnWindow = myItem.canBeUsedOnWindow;
        savedItem.canBeUsedOnSafe = myItem.canBeUsedOnSafe;
        savedItem.canBeUsedOnComputer = myItem.canBeUsedOnComputer;
        savedItem.isKey = myItem.isKey;
        savedItem.isSafeCombination = myItem.isSafeCombination;
        savedItem.notInLoadoutMachine = myItem.notInLoadoutMachine;
        savedItem.noCountText = myItem.noCountText;
        try
        {
            savedItem.doesNoDamage = myItem.doesNoDamage;
        }
        catch
        {
        }
        savedItem.rechargeAmount = myItem.rechargeAmount;
        try
        {
            savedItem.rechargeAmountInverse = myItem.rechargeAmountInverse;
        }
        catch
        {

        }
        savedItem.addedToMoneyCount = myItem.addedToMoneyCount;
        savedItem.identifiedContents = myItem.identifiedContents;
        savedItem.cantDrop = myItem.cantDrop;
        try
        {
            savedItem.cantDropNPC = myItem.cantDropNPC;
        }
        catch
        {

        }
        savedItem.cantDropSpecificCharacter = myItem.cantDropSpecificCharacter;
        savedItem.characterExclusive = myItem.characterExclusive;
        savedItem.characterExclusiveSpecificCharacter = myItem.characterExclusiveSpecificCharacter;
        savedItem.hitSoundType = myItem.hitSoundType;
        savedItem.armorDepletionType = myItem.armorDepletionType;
        savedItem.startingChunk = myItem.startingChunk;
        savedItem.ownerID = myItem.ownerID;
        savedItem.canFix = myItem.canFix;
        savedItem.tiedToItemCode = myItem.tiedToItemCode;
        // These four fields are passed by plain assignment. The new item holds the same values the
        // light item holds, with no per-element conversion.
        savedItem.Categories = myItem.Categories;
        savedItem.contents = myItem.contents;
        savedItem.chunks = myItem.chunks;
        savedItem.sectors = myItem.sectors;
        savedItem.speedMod = myItem.speedMod;
        savedItem.strengthMod = myItem.strengthMod;
        savedItem.accuracyMod = myItem.accuracyMod;
        savedItem.enduranceMod = myItem.enduranceMod;
        savedItem.shadowOffset = myItem.shadowOffset;
        savedItem.chanceToWear = myItem.chanceToWear;
        savedItem.gunKnockback = myItem.gunKnockback;
        savedItem.justAddedForNewCharacterEveryLevel = myItem.justAddedForNewCharacterEveryLevel;
        savedItem.dontFlash = myItem.dontFlash;
        savedItem.colliderSize = myItem.colliderSize;

        // The sprite is looked up from spriteName only after every field is set. The returned item
        // is therefore ready to display, unlike GetItemLight's output, which carries only the
        // name.
        savedItem.LoadItemSprite(savedItem.spriteName);
        return savedItem;
    }

    /// <summary>
    /// Flattens an InvItem into an InvItemLight for serialization, copying the same set of fields
    /// as GetItem in reverse. Save calls it for every inventory entry and equipped slot.
    /// </summary>
    public InvItemLight GetItemLight(InvItem myItem)
    {
        InvItemLight savedItem = new InvItemLight();
        savedItem.invItemID = myItem.itemNetID;
        savedItem.invItemID = myItem.invItemID;
        savedItem.invItemName = myItem.invItemName;
        savedItem.invItemRealName = myItem.invItemRealName;
        savedItem.invItemDescription = myItem.invItemDescription;
        savedItem.spriteName = myItem.spriteName;
        savedItem.invItemCount = myItem.invItemCount;
        savedItem.equipped = myItem.equipped;
        savedItem.hierarchy = myItem.hierarchy;
        try
        {
            savedItem.hierarchy2 = myItem.hierarchy2;
        }
        catch
        {

        }
        savedItem.itemValue = myItem.itemValue;
        savedItem.slotNum = myItem.slotNum;
        savedItem.autoSortToolbarSlot = myItem.autoSortToolbarSlot;

        savedItem.initCount = myItem.initCount;
        savedItem.initCountAI = myItem.initCountAI;
        savedItem.rewardCount = myItem.rewardCount;
        savedItem.maxAmmo = myItem.maxAmmo;
        savedItem.lowCountThreshold = myItem.lowCountThreshold;
        savedItem.stackable = myItem.stackable;
        savedItem.stackableContents = myItem.stackableContents;
        // Optional fields are wrapped so that one failing read does not abandon the whole item;
        // the light item keeps its default for that field.
        try
        {
            savedItem.canRepeatInShop = myItem.canRepeatInShop;
        }
        catch
        {

        }
        try
        {
            savedItem.nonStackableInShop = myItem.nonStackableInShop;
        }
        catch
        {

        }
        
        savedItem.specialDamage = myItem.specialDamage;
        savedItem.incendiaryDamage = myItem.incendiaryDamage;
        savedItem.throwDistance = myItem.throwDistance;
        savedItem.throwDamage = myItem.throwDamage;
        try
        {
            savedItem.throwExtraDist = myItem.throwExtraDist;
        }
        catch
        {
        }
        savedItem.touchDamage = myItem.touchDamage;
        savedItem.otherDamage = myItem.otherDamage;
        savedItem.meleeDamage = myItem.meleeDamage;
        savedItem.meleeNoHit = myItem.meleeNoHit;
        savedItem.nonLethal = myItem.nonLethal;
        savedItem.rapidFire = myItem.rapidFire;
        try
        {
            savedItem.shortRangeProjectile = myItem.shortRangeProjectile;
        }
        catch
        {

        }
        try
        {
            savedItem.longerRapidFire = myItem.longerRapidFire;
        }
        catch
        {

        }
        savedItem.noRefills = myItem.noRefills;
        try
        {
            savedItem.cantStoreInATMMachine = myItem.cantStoreInATMMachine;
        }
        catch
        {

        }
        
        savedItem.itemType = myItem.itemType;
        savedItem.weaponCode = myItem.weaponCode;
        savedItem.specificChunk = myItem.specificChunk;
        savedItem.specificSector = myItem.specificSector;
        savedItem.healthChange = myItem.healthChange;
        savedItem.statusEffect = myItem.statusEffect;
        savedItem.goesInToolbar = myItem.goesInToolbar;
        savedItem.cantBeCloned = myItem.cantBeCloned;
        // Unlike GetItem, this field is copied without a try block here, so an exception on it
        // would propagate to the caller. In Save that caller's outer catch abandons the whole
        // save.
        savedItem.dontAutomaticallySelect = myItem.dontAutomaticallySelect;
        try
        {
            savedItem.thiefCantSteal = myItem.thiefCantSteal;
        }
        catch
        {

        }
        savedItem.dontSelectNPC = myItem.dontSelectNPC;
        savedItem.isWeapon = myItem.isWeapon;
        savedItem.isArmor = myItem.isArmor;
        savedItem.isArmorHead = myItem.isArmorHead;
        savedItem.questItem = myItem.questItem;
        try
        {
            savedItem.questItemCanBuy = myItem.questItemCanBuy;
        }
        catch
        {

        }
        savedItem.permanentHeadPiece = myItem.permanentHeadPiece;
        savedItem.behindHair = myItem.behindHair;
        savedItem.cantShowHair = myItem.cantShowHair;
        savedItem.cantShowHairAtAll = myItem.cantShowHairAtAll;
        savedItem.destroyAtLevelEnd = myItem.destroyAtLevelEnd;
        savedItem.specialMeleeTexture = myItem.specialMeleeTexture;
        savedItem.doSpill = myItem.doSpill;
        savedItem.canHaveStartingOwner = myItem.canHaveStartingOwner;
        savedItem.stealable = myItem.stealable;
        savedItem.treasureVal = myItem.treasureVal;
        try
        {
            savedItem.canHaveExtraAmmo = myItem.canHaveExtraAmmo;
        }
        catch
        {

        }
        savedItem.used = myItem.used;
        savedItem.addedToMoneyCount = myItem.addedToMoneyCount;
        savedItem.noSoundOnAgentHit = myItem.noSoundOnAgentHit;
        savedItem.weaponToBeLoaded = myItem.weaponToBeLoaded;
        savedItem.reactOnTouch = myItem.reactOnTouch;
        savedItem.noShadow = myItem.noShadow;
        savedItem.canCatchFire = myItem.canCatchFire;
        savedItem.rechargingItem = myItem.rechargingItem;
        savedItem.hasCharges = myItem.hasCharges;
        savedItem.startingItem = myItem.startingItem;
        savedItem.canBeUsedOnDoor = myItem.canBeUsedOnDoor;
        savedItem.canBeUsedOnWindow = myItem.canBeUsedOnWindow;
        savedItem.canBeUsedOnSafe = myItem.canBeUsedOnSafe;
        savedItem.canBeUsedOnComputer = myItem.canBeUsedOnComputer;
        savedItem.isKey = myItem.isKey;
        savedItem.isSafeCombination = myItem.isSafeCombination;
        try
        {
            savedItem.notInLoadoutMachine = myItem.notInLoadoutMachine;
        }
        catch
        {

        }
        try
        {
            savedItem.noCountText = myItem.noCountText;
        }
        catch
        {

        }
        
        try
        {
            savedItem.doesNoDamage = myItem.doesNoDamage;
        }
        catch
        {
        }
        savedItem.rechargeAmount = myItem.rechargeAmount;
        try
        {
            savedItem.rechargeAmountInverse = myItem.rechargeAmountInverse;
        }
        catch
        {

        }
        savedItem.addedToMoneyCount = myItem.addedToMoneyCount;
        savedItem.identifiedContents = myItem.identifiedContents;
        savedItem.cantDrop = myItem.cantDrop;
        try
        {
            savedItem.cantDropNPC = myItem.cantDropNPC;
        }
        catch
        {

        }
        savedItem.cantDropSpecificCharacter = myItem.cantDropSpecificCharacter;
        savedItem.characterExclusive = myItem.characterExclusive;
        savedItem.characterExclusiveSpecificCharacter = myItem.characterExclusiveSpecificCharacter;
        savedItem.hitSoundType = myItem.hitSoundType;
        savedItem.armorDepletionType = myItem.armorDepletionType;
        savedItem.startingChunk = myItem.startingChunk;
        savedItem.ownerID = myItem.ownerID;
        savedItem.canFix = myItem.canFix;
        savedItem.tiedToItemCode = myItem.tiedToItemCode;
        savedItem.Categories = myItem.Categories;
        savedItem.contents = myItem.contents;
        savedItem.chunks = myItem.chunks;
        savedItem.sectors = myItem.sectors;
        savedItem.speedMod = myItem.speedMod;
        savedItem.strengthMod = myItem.strengthMod;
        savedItem.accuracyMod = myItem.accuracyMod;
        savedItem.enduranceMod = myItem.enduranceMod;
        savedItem.shadowOffset = myItem.shadowOffset;
        savedItem.chanceToWear = myItem.chanceToWear;
        savedItem.gunKnockback = myItem.gunKnockback;
        savedItem.justAddedForNewCharacterEveryLevel = myItem.justAddedForNewCharacterEveryLevel;
        savedItem.dontFlash = myItem.dontFlash;
        savedItem.colliderSize = myItem.colliderSize;

        // No sprite is attached here. The light form carries only spriteName, which GetItem uses
        // to reload the sprite.
        return savedItem;
    }

    /// <summary>
    /// Splits a Color32 into a Color32Light with the same four byte channels. Save uses it for the
    /// six per-slot body and hair color arrays.
    /// </summary>
    public Color32Light GetColor32Light(Color32 myColor)
    {
        Color32Light newColor = new Color32Light();
        newColor.r = myColor.r;
        newColor.g = myColor.g;
        newColor.b = myColor.b;
        newColor.a = myColor.a;
        return newColor;
    }

    /// <summary>
    /// Inverse of GetColor32Light. For example, a light color with r=200, g=150, b=100, a=255
    /// returns Color32(200,150,100,255) unchanged.
    /// </summary>
    public Color32 GetColor32(Color32Light myColor)
    {
        return new Color32(myColor.r, myColor.g, myColor.b, myColor.a);
    }

    /// <summary>
    /// Copies the nine tracked status-effect fields into the serializable form. Anything else a
    /// StatusEffect holds is not carried into the save.
    /// </summary>
    public StatusEffectLight GetStatusEffectLight(StatusEffect myStatusEffect)
    {
        StatusEffectLight mySEL = new StatusEffectLight();
        mySEL.statusEffectName = myStatusEffect.statusEffectName;
        mySEL.curTime = myStatusEffect.curTime;
        mySEL.prevTime = myStatusEffect.prevTime;
        mySEL.onDisplay = myStatusEffect.onDisplay;
        mySEL.startTime = myStatusEffect.startTime;
        mySEL.infiniteTime = myStatusEffect.infiniteTime;
        mySEL.keepBetweenLevels = myStatusEffect.keepBetweenLevels;
        mySEL.dontRemoveOnDeath = myStatusEffect.dontRemoveOnDeath;
        mySEL.removeOnKnockout = myStatusEffect.removeOnKnockout;

        return mySEL;
    }

    /// <summary>
    /// Rebuilds a StatusEffect from the nine saved fields. All other members keep whatever new
    /// StatusEffect() sets, so after a save and load round trip only these nine are restored.
    /// </summary>
    public StatusEffect GetStatusEffect(StatusEffectLight myStatusEffect)
    {
        StatusEffect mySE = new StatusEffect();
        mySE.statusEffectName = myStatusEffect.statusEffectName;
        mySE.curTime = myStatusEffect.curTime;
        mySE.prevTime = myStatusEffect.prevTime;
        mySE.onDisplay = myStatusEffect.onDisplay;
        mySE.startTime = myStatusEffect.startTime;
        mySE.infiniteTime = myStatusEffect.infiniteTime;
        mySE.keepBetweenLevels = myStatusEffect.keepBetweenLevels;
        mySE.dontRemoveOnDeath = myStatusEffect.dontRemoveOnDeath;
        mySE.removeOnKnockout = myStatusEffect.removeOnKnockout;

        return mySE;
    }

    /// <summary>
    /// Requests that the solo or host save be overwritten with an invalid record. The work itself
    /// runs in the Invalidate2 coroutine, so callers return before the file is written.
    /// </summary>
    public void Invalidate(bool isMultiplayer = false)
    {
        // Skipped while an invalidation is already pending, and in debug or level-editing
        // sessions, so editor play never touches the real save.
        if (!invalidating && !gc.debugMode && !gc.levelEditing && !gc.wasLevelEditing)
        {
            invalidating = true;
            StartCoroutine(Invalidate2(isMultiplayer));
        }
    }

    /// <summary>
    /// Writes a SaveGameData whose only meaningful content is invalidate = true over the solo or
    /// host save. IsValid2 then reports that slot as 1 until a fresh Save replaces it.
    /// </summary>
    public IEnumerator Invalidate2(bool isMultiplayer)
    {
        // Defers the write to the end of the current frame. Several Invalidate calls in one frame
        // therefore collapse into this single write.
        yield return new WaitForEndOfFrame();
        // The guard is cleared before the write, so a failed write does not block later
        // invalidation attempts.
        invalidating = false;
        // Only the server player writes here. On a client the coroutine resets the flag and ends
        // without touching any file.
        if (gc.serverPlayer)
        {
            try
            {
                bool okPath = true;
                // The file key is the save-slot text followed by the name. For example, a slot
                // text of "S1" in multiplayer gives the key "S1SavedGameHost".
                string saveName = "SavedGame";
                if (isMultiplayer)
                {
                    saveName = "SavedGameHost";
                }

                string saveSlot = gc.sessionDataBig.GetSaveSlotText();
                string path = Application.persistentDataPath;
                // Console builds store through consoleFunctions and need no folders. fakeConsole
                // forces the desktop file path even when consoleVersion is set.
                if (!gc.consoleVersion || gc.fakeConsole)
                {
                    // The Documents folder is used only on Windows-style desktop builds; Mac,
                    // Linux and UWP keep Application.persistentDataPath.
                    if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
                    {
                        path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                        if (!Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/"))
                        {
                            Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/");
                        }
                    }
                    // The directory is created and then checked again. If creation failed
                    // silently, okPath turns false and nothing is written.
                    if (!Directory.Exists(path + "/CloudData/"))
                    {
                        Directory.CreateDirectory(path + "/CloudData/");
                    }
                    if (!Directory.Exists(path + "/CloudData/"))
                    {
                        Debug.LogError("Could not create directory");
                        okPath = false;
                    }
                }

                if (okPath)
                {
                    // A blank record with only invalidate set. Any previous progress in that slot
                    // is replaced, not merged.
                    SaveGameData data = new SaveGameData();
                    data.invalidate = true;
                    // Routing rule shared by every write in this class: a real console goes first,
                    // then UWP, and otherwise the desktop file path.
                    if (gc.consoleVersion && !gc.fakeConsole)
                    {
                        gc.consoleFunctions.SaveData(data, saveSlot + saveName);
                    }
                    else if (gc.usingUWP)
                    {
                        gc.uwpFunctions.SaveData(data, saveSlot + saveName);
                    }
                    else
                    {
                        BinaryFormatter binaryFormatter = new BinaryFormatter();
                        // Written straight over the target with File.Create. Unlike Save, this
                        // path uses no temporary file or backup.
                        FileStream file = File.Create(path + "/CloudData/" + saveSlot + saveName + ".dat");
                        binaryFormatter.Serialize(file, data);
                        file.Close();

                        // After the local file is closed, the same path is handed to
                        // steamGog.CloudSave so the cloud copy matches.
                        gc.steamGog.CloudSave(path + "/CloudData/" + saveSlot + saveName + ".dat");

                        // GDK builds also pass the record and formatter to gdkFunctions, in
                        // addition to the local file.
                        if (gc.usingGDK)
                        {
                            gc.gdkFunctions.SaveData(data, saveSlot + saveName, binaryFormatter);
                        }
                    }
                }
            }
            catch
            {
                // Any failure, from folders, serialization or platform calls, is logged and
                // swallowed; the caller gets no signal.
                Debug.LogError("Couldn't save game data!");
            }
        }
    }

    /// <summary>
    /// Overwrites this slot's client save with an invalid record, so IsValid for the client slot
    /// reports 1. Unlike Invalidate it runs at once and does not check serverPlayer.
    /// </summary>
    public void CreateSavedGameClient()
    {
        try
        {
            string path = Application.persistentDataPath;
            // Same folder preparation as Invalidate2, but a failed directory creation returns
            // immediately instead of setting a flag.
            if (!gc.consoleVersion || gc.fakeConsole)
            {
                if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
                {
                    path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                    if (!Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/"))
                    {
                        Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/");
                    }
                }
                if (!Directory.Exists(path + "/CloudData/"))
                {
                    Directory.CreateDirectory(path + "/CloudData/");
                }
                if (!Directory.Exists(path + "/CloudData/"))
                {
                    Debug.LogError("Could not create directory");
                    return;
                }
            }

            // The record carries only invalidate = true, which is the state IsValid2 treats as "no
            // usable save".
            SaveGameData data = new SaveGameData();
            data.invalidate = true;

            string saveSlot = gc.sessionDataBig.GetSaveSlotText();
            if (gc.consoleVersion && !gc.fakeConsole)
            {
                gc.consoleFunctions.SaveData(data, saveSlot + "SavedGameClient");
            }
            else if (gc.usingUWP)
            {
                gc.uwpFunctions.SaveData(data, saveSlot + "SavedGameClient");
            }
            else
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                // The client file name has "SavedGameClient" fixed in it, so every client write in
                // a given slot targets the same file.
                FileStream file = File.Create(path + "/CloudData/" + saveSlot + "SavedGameClient.dat");
                binaryFormatter.Serialize(file, data);
                file.Close();

                gc.steamGog.CloudSave(path + "/CloudData/" + saveSlot + "SavedGameClient.dat");

                if (gc.usingGDK)
                {
                    gc.gdkFunctions.SaveData(data, saveSlot + "SavedGameClient", binaryFormatter);
                }
            }

        }
        catch
        {
            Debug.LogError("Couldn't save game data!");
        }
    }
    
    /// <summary>
    /// Starts a validity check for the solo, host or client save. It picks the name from the two
    /// flags, then either asks the platform loader or checks the desktop file and calls IsValid2
    /// directly.
    /// </summary>
    public void IsValid(bool isMultiplayer, bool isClient)
    {
        // Fetched again so the check works even if this component's Awake has not run yet, for
        // example when the menu calls it early.
        gc = GameController.gameController;
        // Name mapping used across the class: solo gives "SavedGame", multiplayer host gives
        // "SavedGameHost", multiplayer client gives "SavedGameClient".
        string saveName = "SavedGame";
        if (isMultiplayer)
        {
            if (isClient)
            {
                saveName = "SavedGameClient";
            }
            else
            {
                saveName = "SavedGameHost";
            }
        }
                
        string saveSlot = gc.sessionDataBig.GetSaveSlotText();
        // Platform loaders receive the key, the tag "IsValid" and secondTry = false. On those
        // platforms this method itself never calls IsValid2.
        if (gc.consoleVersion && !gc.fakeConsole)
        {
            gc.consoleFunctions.LoadData(saveSlot + saveName, "IsValid", false);
        }
        else if (gc.usingUWP)
        {
            gc.uwpFunctions.LoadData(saveSlot + saveName, "IsValid", false);
        }
        else if (gc.usingGDK)
        {
            gc.gdkFunctions.LoadData(saveSlot + saveName, "IsValid", false);
        }
        else
        {
            // On desktop, GDK is tested before this branch, so GDK builds go through gdkFunctions
            // rather than the file check.
            string path = Application.persistentDataPath;
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
            {
                path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }

            // Only the file's existence is tested here; IsValid2 opens and parses it.
            if (File.Exists(path + "/CloudData/" + saveSlot + saveName + ".dat"))
            {
                IsValid2(true, null, isMultiplayer, isClient);
            }
            else
            {
                IsValid2(false, null, isMultiplayer, isClient);
            }
        }
    }

    /// <summary>
    /// Decides the menu's save indicator for one slot: 2 when the record is usable, 1 otherwise. It
    /// writes onlineHostSaveValid, onlineClientSaveValid or offlineSaveValid depending on the two
    /// mode flags.
    /// </summary>
    public void IsValid2(bool foundFile, object mySaveObject, bool isMultiplayer, bool isClient)
    {
        try
        {
            if (foundFile)
            {
                string saveName = "SavedGame";
                if (isMultiplayer)
                {
                    if (isClient)
                    {
                        saveName = "SavedGameClient";
                    }
                    else
                    {
                        saveName = "SavedGameHost";
                    }
                }

                SaveGameData data = null;

                string saveSlot = gc.sessionDataBig.GetSaveSlotText();
                // A supplied object is used when on console or UWP, or whenever one is passed in,
                // unless fakeConsole is set. Otherwise the desktop file is read again.
                if ((gc.consoleVersion || gc.usingUWP || mySaveObject != null) && !gc.fakeConsole)
                {
                    data = (SaveGameData)mySaveObject;
                }
                else
                {
                    string path = Application.persistentDataPath;
                    if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
                    {
                        path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                    }
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    // The using block closes the stream even when deserialization throws; the
                    // outer catch then reports 1.
                    using (FileStream file = File.Open(path + "/CloudData/" + saveSlot + saveName + ".dat", FileMode.Open))
                        data = (SaveGameData)binaryFormatter.Deserialize(file);
                }
                // A successfully read client record is cached in myClientData, so a later
                // LoadClient3 can apply it without reading the file again.
                if (saveName == "SavedGameClient" && data != null)
                {
                    myClientData = data;
                }

                // If data is null, for example a platform loader passing no object, this
                // dereference throws and the catch marks the slot as 1.
                if (isMultiplayer)
                {
                    if (data.multiplayerMode)
                    {
                        isValidMultiplayerCheck = true;
                    }
                    else
                    {
                        isValidMultiplayerCheck = false;
                    }
                }

                // Set true when gc.dcContent is false and the save lists any of the seven agent
                // names checked below. A true value makes the save report 1 even if it is
                // otherwise valid.
                bool noDCErrorFound = false;
                if (!gc.dcContent)
                {
                    try
                    {
                        // A missing or null agentName array throws inside this inner try and is
                        // ignored, leaving the flag false.
                        for (int i = 0; i < data.agentName.Length; i++)
                        {
                            string checkString = data.agentName[i];
                            if (checkString == "Guard" || checkString == "Guard2" || checkString == "Alien" || checkString == "Courier" || checkString == "Demolitionist" || checkString == "MechPilot" || checkString == "Bouncer")
                            {
                                noDCErrorFound = true;
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // A save counts as valid (2) only if it was not invalidated and no listed agent
                // name blocked it. For example, invalidate = false with gc.dcContent true always
                // gives 2.
                if (!data.invalidate && !noDCErrorFound)
                {
                    if (isMultiplayer)
                    {
                        if (!isClient)
                        {
                            gc.menuGUI.onlineHostSaveValid = 2;
                        }
                        else
                        {
                            gc.menuGUI.onlineClientSaveValid = 2;
                        }
                    }
                    else
                    {
                        gc.menuGUI.offlineSaveValid = 2;
                    }
                    // Returning here skips the fallthrough below, which would overwrite the 2 just
                    // set with 1.
                    return;
                }
            }

            // Reached when no file was found, the record was invalidated, or a listed name was
            // present; all three give 1.
            if (isMultiplayer)
            {
                if (!isClient)
                {
                    gc.menuGUI.onlineHostSaveValid = 1;
                }
                else
                {
                    gc.menuGUI.onlineClientSaveValid = 1;
                }
            }
            else
            {
                gc.menuGUI.offlineSaveValid = 1;
            }
        }
        catch
        {
            // Parsing errors, cast failures and null data all end here and give 1, the same as a
            // missing save.
            Debug.LogError("Error in IsValid2");
            if (isMultiplayer)
            {
                if (!isClient)
                {
                    gc.menuGUI.onlineHostSaveValid = 1;
                }
                else
                {
                    gc.menuGUI.onlineClientSaveValid = 1;
                }
            }
            else
            {
                gc.menuGUI.offlineSaveValid = 1;
            }
        }
    }

    /// <summary>
    /// Starts spending one continue from the solo or host save. It does nothing while level
    /// editing, and on desktop finds the file before handing off to DepleteContinue2.
    /// </summary>
    public void DepleteContinue()
    {
        if (!gc.levelEditing && !gc.wasLevelEditing)
        {
            string saveName = "SavedGame";
            // The name comes from gc.multiplayerMode here, not from a parameter, so the current
            // session mode decides which file is touched.
            if (gc.multiplayerMode)
            {
                saveName = "SavedGameHost";
            }

            string saveSlot = gc.sessionDataBig.GetSaveSlotText();
            // Platform loaders receive the tag "DepleteContinue" and secondTry = false.
            if (gc.consoleVersion && !gc.fakeConsole)
            {
                gc.consoleFunctions.LoadData(saveSlot + saveName, "DepleteContinue", false);
            }
            else if (gc.usingUWP)
            {
                gc.uwpFunctions.LoadData(saveSlot + saveName, "DepleteContinue", false);
            }
            else if (gc.usingGDK)
            {
                gc.gdkFunctions.LoadData(saveSlot + saveName, "DepleteContinue", false);
            }
            else
            {
                string path = Application.persistentDataPath;
                if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
                {
                    path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                }
                // A missing desktop file still calls DepleteContinue2, which then invalidates the
                // slot.
                if (File.Exists(path + "/CloudData/" + saveSlot + saveName + ".dat"))
                {
                    DepleteContinue2(true, null);
                }
                else
                {
                    DepleteContinue2(false, null);
                }
            }
        }
    }

    /// <summary>
    /// Decrements the stored continue count and either rewrites the save or, when the count reaches
    /// zero, invalidates it. With no file it invalidates straight away.
    /// </summary>
    public void DepleteContinue2(bool foundFile, object mySaveObject)
    {
        if (foundFile)
        {
            string saveName = "SavedGame";
            if (gc.multiplayerMode)
            {
                saveName = "SavedGameHost";
            }
            SaveGameData data = null;
            string saveSlot = gc.sessionDataBig.GetSaveSlotText();
            // Same data source rule as IsValid2. Here there is no try block, so a read or cast
            // failure propagates to the caller.
            if ((gc.consoleVersion || gc.usingUWP || mySaveObject != null) && !gc.fakeConsole)
            {
                data = (SaveGameData)mySaveObject;
            }
            else
            {
                string path = Application.persistentDataPath;
                if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
                {
                    path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                }
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                FileStream file = File.Open(path + "/CloudData/" + saveSlot + saveName + ".dat", FileMode.Open);
                data = (SaveGameData)binaryFormatter.Deserialize(file);
                file.Close();
            }
            
            // Worked trace: a saved count of 3 becomes 2 and is written back; a count of 1 becomes
            // 0 and triggers Invalidate. A count already at 0 becomes -1 and is written back,
            // since only an exact 0 triggers Invalidate.
            data.continues--;
            if (data.continues == 0)
            {
                // Invalidate is deferred to the end of the frame and writes only for the server
                // player, so the decremented record is not saved on this branch.
                Invalidate(gc.multiplayerMode);
            }
            else
            {
                // The write uses the same console, UWP or desktop routing as Invalidate2. The
                // desktop branch below overwrites the file directly, without the temp file and
                // replace step used by Save.
                if (gc.consoleVersion && !gc.fakeConsole)
                {
                    gc.consoleFunctions.SaveData(data, saveSlot + saveName);
                }
                else if (gc.usingUWP)
                {
                    gc.uwpFunctions.SaveData(data, saveSlot + saveName);
                }
                else
                {
                    string path = Application.persistentDataPath;
                    if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
                    {
                        path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                    }
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    FileStream file = File.Create(path + "/CloudData/" + saveSlot + saveName + ".dat");
                    binaryFormatter.Serialize(file, data);
                    file.Close();

                    gc.steamGog.CloudSave(path + "/CloudData/" + saveSlot + saveName + ".dat");

                    if (gc.usingGDK)
                    {
                        gc.gdkFunctions.SaveData(data, saveSlot + saveName, binaryFormatter);
                    }
                }
            }

            // Both fields are set even when Invalidate was chosen, so continuesAfterDepletion can
            // be 0.
            depletedContinue = true;
            continuesAfterDepletion = data.continues;
        }
        else
        {
            // With no save found, the slot is invalidated so the menu shows no continuable game.
            Invalidate(gc.multiplayerMode);
        }
    }

    /// <summary>
    /// Writes a full snapshot of the current session to the solo, host or client save for the
    /// active slot. On desktop it also rotates a backup copy. Every failure is logged and
    /// swallowed.
    /// </summary>
    public void Save()
    {
        if (gc.serverPlayer || !gc.serverPlayer)
        {
            // Debug and level-editing sessions never write a save.
            if (!gc.debugMode && !gc.levelEditing && !gc.wasLevelEditing)
            {
                try
                {
                    // Cleared when the save folder cannot be made or, in multiplayer, when this
                    // player's name slots are still empty. Either case skips the write entirely.
                    bool okPath = true;
                    string path = Application.persistentDataPath;
                    if (!gc.consoleVersion || gc.fakeConsole)
                    {
                        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
                        {
                            path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                            if (!Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/"))
                            {
                                Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/");
                            }
                        }
                        if (!Directory.Exists(path + "/CloudData/"))
                        {
                            Directory.CreateDirectory(path + "/CloudData/");
                        }
                        if (!Directory.Exists(path + "/CloudData/"))
                        {
                            Debug.LogError("Could not create directory");
                            okPath = false;
                        }
                    }

                    // In multiplayer this player's agentName and agentOriginalName slots must be
                    // filled. This keeps a half-initialized character from overwriting a good
                    // save.
                    if (gc.playerAgent != null)
                    {
                        if (gc.multiplayerMode)
                        {
                            if (gc.sessionData.agentName[gc.playerAgent.playerColor] == "" || gc.sessionData.agentName[gc.playerAgent.playerColor] == null ||
                            gc.sessionData.agentOriginalName[gc.playerAgent.playerColor] == "" || gc.sessionData.agentOriginalName[gc.playerAgent.playerColor] == null)
                            {
                                okPath = false;
                                Debug.LogError("Couldn't save data due to player not being ready: " + gc.playerAgent + " - " + gc.playerAgent.playerColor);
                            }
                        }
                    }

                    if (okPath)
                    {

                        SaveGameData data = new SaveGameData();
                        // Marks the record as usable; IsValid2 reports 2 only for records with
                        // invalidate false.
                        data.invalidate = false;
                        data.randomSeedLetter = gc.sessionData.randomSeedLetter;
                        data.randomSeedNum = gc.sessionData.randomSeedNum;
                        try
                        {
                            // The host stores the session's game code and a client stores the one
                            // on its player agent. LoadClient3 later compares this value against
                            // the player agent's code before restoring.
                            if (gc.serverPlayer)
                            {
                                data.gameCode = gc.sessionData.gameCode;
                            }
                            else
                            {
                                data.gameCode = gc.playerAgent.oma.gameCode;
                            }
                        }
                        catch
                        {
                        }
                        data.filled = gc.sessionData.filled;
                        data.agentName = gc.sessionData.agentName;
                        data.agentOriginalName = gc.sessionData.agentOriginalName;
                        data.gender = gc.sessionData.gender;
                        data.firstName = gc.sessionData.firstName;
                        data.lastName = gc.sessionData.lastName;
                        data.health = gc.sessionData.health;
                        data.healthMax = gc.sessionData.healthMax;
                        data.ghost = gc.sessionData.ghost;
                        data.zombified = gc.sessionData.zombified;
                        data.loud = gc.sessionData.loud;
                        data.shapeShifter = gc.sessionData.shapeShifter;
                        // Optional fields are copied inside their own try blocks, so a failure on
                        // one leaves that field at its SaveGameData default instead of abandoning
                        // the save.
                        try
                        {
                            data.electronic = gc.sessionData.electronic;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.bodyGuarded = gc.sessionData.bodyGuarded;
                        }
                        catch
                        {

                        }
                        data.inhuman = gc.sessionData.inhuman;
                        try
                        {
                            data.preventStatusEffects = gc.sessionData.preventStatusEffects;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.preventsMindControl = gc.sessionData.preventsMindControl;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.wontFlee = gc.sessionData.wontFlee;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.mustFlee = gc.sessionData.mustFlee;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.beast = gc.sessionData.beast;
                        }
                        catch
                        {

                        }
                        data.enforcer = gc.sessionData.enforcer;
                        try
                        {
                            data.firefighter = gc.sessionData.firefighter;
                        }
                        catch
                        {

                        }
                        data.shirtless = gc.sessionData.shirtless;
                        data.pantsless = gc.sessionData.pantsless;
                        data.scary = gc.sessionData.scary;
                        try
                        {
                            data.scary2 = gc.sessionData.scary2;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.ownersNotHostile = gc.sessionData.ownersNotHostile;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.bigCollider = gc.sessionData.bigCollider;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.hasMindControl = gc.sessionData.hasMindControl;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.bodyguardedWantsRevenge = gc.sessionData.bodyguardedWantsRevenge;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.feelingLucky = gc.sessionData.feelingLucky;
                            data.feelingUnlucky = gc.sessionData.feelingUnlucky;
                        }
                        catch
                        {

                        }
                        data.confused = gc.sessionData.confused;
                        try
                        {
                            data.diminutive = gc.sessionData.diminutive;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.mechHealth = gc.sessionData.mechHealth;
                        }
                        catch
                        {

                        }
                        data.upperCrusty = gc.sessionData.upperCrusty;
                        try
                        {
                            data.aboveTheLaw = gc.sessionData.aboveTheLaw;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.copsDontCare = gc.sessionData.copsDontCare;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.superSpecialAbility = gc.sessionData.superSpecialAbility;
                        }
                        catch
                        {

                        }
                        data.hardToSeeFromDistance = gc.sessionData.hardToSeeFromDistance;
                        data.timeSinceLastTookDrugs = gc.sessionData.timeSinceLastTookDrugs;
                        data.enduranceStatDefault = gc.sessionData.enduranceStatDefault;
                        data.enduranceStatMod = gc.sessionData.enduranceStatMod;
                        data.speedMax = gc.sessionData.speedMax;
                        data.speedStatDefault = gc.sessionData.speedStatDefault;
                        data.speedStatMod = gc.sessionData.speedStatMod;
                        data.strength = gc.sessionData.strength;
                        data.strengthMax = gc.sessionData.strengthMax;
                        data.strengthStatDefault = gc.sessionData.strengthStatDefault;
                        data.strengthStatMod = gc.sessionData.strengthStatMod;
                        data.accuracyStatDefault = gc.sessionData.accuracyStatDefault;
                        data.accuracyStatMod = gc.sessionData.accuracyStatMod;
                        data.critChance = gc.sessionData.critChance;
                        data.employerNum = gc.sessionData.employerNum;
                        data.debtAmount = gc.sessionData.debtAmount;
                        try
                        {
                            data.revenueAmount = gc.sessionData.revenueAmount;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.investment = gc.sessionData.investment;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.specialAbilityCount = gc.sessionData.specialAbilityCount;
                        }
                        catch
                        {

                        }
                        try
                        {
                            data.levelsGained = gc.sessionData.levelsGained;
                        }
                        catch
                        {

                        }
                        data.deathMethod = gc.sessionData.deathMethod;
                        data.deathMethodItem = gc.sessionData.deathMethodItem;
                        data.deathMethodObject = gc.sessionData.deathMethodObject;
                        data.deathKiller = gc.sessionData.deathKiller;
                        data.modMeleeSkill = gc.sessionData.modMeleeSkill;
                        data.modGunSkill = gc.sessionData.modGunSkill;
                        data.modToughness = gc.sessionData.modToughness;
                        data.modVigilant = gc.sessionData.modVigilant;
                        try
                        {
                            // Records which player slot this save was made from. Load2 and
                            // LoadClient3 use it as loadedPlayerColor to find this character's
                            // entries again.
                            data.playerColor = gc.playerAgent.playerColor;
                        }
                        catch
                        {

                        }

                        // Per-slot lists are saved into fixed 30-entry arrays. The session array
                        // may be shorter, leaving the extra slots null; a longer one throws here
                        // and the outer catch abandons the save.
                        data.statusEffectList = new List<StatusEffectLight>[30];
                        bool hasSE = false;
                        // Each saved slot gets a list, empty when the session slot is null, and
                        // hasSE records whether any effect was copied at all.
                        for (int i = 0; i < gc.sessionData.statusEffectList.Length; i++)
                        {
                            data.statusEffectList[i] = new List<StatusEffectLight>();
                            if (gc.sessionData.statusEffectList[i] != null)
                            {
                                for (int j = 0; j < gc.sessionData.statusEffectList[i].Count; j++)
                                {
                                    StatusEffectLight info = GetStatusEffectLight(gc.sessionData.statusEffectList[i][j]);
                                    data.statusEffectList[i].Add(info);
                                    hasSE = true;
                                }
                            }
                        }
                        // Fallback for a multiplayer client whose session lists are all empty. It
                        // saves the live status effects on the player agent into that player's
                        // slot instead.
                        if (gc.multiplayerMode && !gc.serverPlayer && !hasSE)
                        {
                            try
                            {
                                if (gc.playerAgent.statusEffects.StatusEffectList.Count > 0)
                                {
                                    Debug.LogError("Save status effects fail-safe");
                                    // A client's effects land only in its own slot, indexed by
                                    // playerColor; other slots stay as built above.
                                    data.statusEffectList[gc.playerAgent.playerColor] = new List<StatusEffectLight>();
                                    for (int i = 0; i < gc.playerAgent.statusEffects.StatusEffectList.Count; i++)
                                    {
                                        StatusEffectLight info = GetStatusEffectLight(gc.playerAgent.statusEffects.StatusEffectList[i]);
                                        data.statusEffectList[gc.playerAgent.playerColor].Add(info);
                                    }
                                }
                            }
                            catch
                            {
                                Debug.LogError("Save status effects data fail-safe error");
                            }
                        }

                        // Inventory is converted item by item to InvItemLight, with the same
                        // 30-slot layout and null-slot handling as the status effects.
                        data.invItemList = new List<InvItemLight>[30];
                        bool hasInv = false;
                        for (int i = 0; i < gc.sessionData.invItemList.Length; i++)
                        {
                            data.invItemList[i] = new List<InvItemLight>();
                            if (gc.sessionData.invItemList[i] != null)
                            {
                                for (int j = 0; j < gc.sessionData.invItemList[i].Count; j++)
                                {
                                    InvItemLight info = GetItemLight(gc.sessionData.invItemList[i][j]);

                                    //Don't save the key
                                    if (!gc.serverPlayer)
                                    {
                                        // On a client, quest items and the "Key", "KeyCard" and
                                        // "SafeCombination" items are not kept. Each is replaced
                                        // by an empty InvItemLight so list positions and counts
                                        // are unchanged.
                                        if (info.questItem || info.invItemName == "Key" || info.invItemName == "KeyCard" || info.invItemName == "SafeCombination")
                                        {
                                            info = new InvItemLight();
                                        }
                                    }

                                    data.invItemList[i].Add(info);
                                    hasInv = true;
                                }
                            }
                        }
                        // Client fallback when no session inventory existed. Unlike the
                        // status-effect and trait fallbacks it has no count check, so an empty
                        // agent inventory still resets that slot to an empty list.
                        if (gc.multiplayerMode && !gc.serverPlayer && !hasInv)
                        {
                            try
                            {
                                Debug.LogError("Save items fail-safe");
                                data.invItemList[gc.playerAgent.playerColor] = new List<InvItemLight>();
                                for (int i = 0; i < gc.playerAgent.inventory.InvItemList.Count; i++)
                                {
                                    InvItemLight info = GetItemLight(gc.playerAgent.inventory.InvItemList[i]);
                                    //Don't save the key
                                    if (!gc.serverPlayer)
                                    {
                                        if (info.questItem || info.invItemName == "Key" || info.invItemName == "KeyCard" || info.invItemName == "SafeCombination")
                                        {
                                            info = new InvItemLight();
                                        }
                                    }
                                    data.invItemList[gc.playerAgent.playerColor].Add(info);
                                }
                            }
                            catch
                            {
                                Debug.LogError("Save inventory data fail-safe error");
                            }
                        }

                        // Traits are added as the same Trait objects, with no Light conversion, so
                        // they must be serializable as they are.
                        data.traitList = new List<Trait>[30];
                        bool hasTrait = false;
                        for (int i = 0; i < gc.sessionData.traitList.Length; i++)
                        {
                            data.traitList[i] = new List<Trait>();
                            if (gc.sessionData.traitList[i] != null)
                            {
                                for (int j = 0; j < gc.sessionData.traitList[i].Count; j++)
                                {
                                    Trait info = gc.sessionData.traitList[i][j];
                                    data.traitList[i].Add(info);
                                    hasTrait = true;
                                }
                            }
                        }
                        if (gc.multiplayerMode && !gc.serverPlayer && !hasTrait)
                        {
                            try
                            {
                                if (gc.playerAgent.statusEffects.TraitList.Count > 0)
                                {
                                    Debug.LogError("Save traits fail-safe");
                                    data.traitList[gc.playerAgent.playerColor] = new List<Trait>();
                                    for (int i = 0; i < gc.playerAgent.statusEffects.TraitList.Count; i++)
                                    {
                                        Trait info = gc.playerAgent.statusEffects.TraitList[i];
                                        data.traitList[gc.playerAgent.playerColor].Add(info);
                                    }
                                }
                            }
                            catch
                            {
                                Debug.LogError("Save traits data fail-safe error");
                            }
                        }
                        // If copying shownTraits fails, the save keeps whatever was already built,
                        // and the session's own shownTraits is reset to 30 empty lists.
                        try
                        {
                            data.shownTraits = new List<string>[30];
                            for (int i = 0; i < gc.sessionData.shownTraits.Length; i++)
                            {
                                data.shownTraits[i] = new List<string>();
                                if (gc.sessionData.shownTraits[i] != null)
                                {
                                    for (int j = 0; j < gc.sessionData.shownTraits[i].Count; j++)
                                    {
                                        string info = gc.sessionData.shownTraits[i][j];
                                        data.shownTraits[i].Add(info);
                                    }
                                }
                            }
                        }
                        catch
                        {
                            gc.sessionData.shownTraits = new List<string>[30];
                            for (int i = 0; i < 30; i++)
                            {
                                gc.sessionData.shownTraits[i] = new List<string>();
                            }
                        }
                        
                        // Equipped items go into fresh 30-entry arrays. A null session slot stays
                        // null in the save, and Load2 checks for that null before calling GetItem.
                        data.equippedWeapon = new InvItemLight[30];
                        data.equippedSpecialAbility = new InvItemLight[30];
                        data.equippedArmor = new InvItemLight[30];
                        data.equippedArmorHead = new InvItemLight[30];
                        data.defaultArmorHead = new InvItemLight[30];
                        // The loop runs to 30, so each of the five session equipment arrays must
                        // hold at least 30 entries or the whole save is abandoned.
                        for (int i = 0; i < data.equippedWeapon.Length; i++)
                        {
                            if (gc.sessionData.equippedWeapon[i] != null)
                            {
                                data.equippedWeapon[i] = GetItemLight(gc.sessionData.equippedWeapon[i]);
                            }
                            if (gc.sessionData.equippedSpecialAbility[i] != null)
                            {
                                data.equippedSpecialAbility[i] = GetItemLight(gc.sessionData.equippedSpecialAbility[i]);
                            }
                            if (gc.sessionData.equippedArmor[i] != null)
                            {
                                data.equippedArmor[i] = GetItemLight(gc.sessionData.equippedArmor[i]);
                            }
                            if (gc.sessionData.equippedArmorHead[i] != null)
                            {
                                data.equippedArmorHead[i] = GetItemLight(gc.sessionData.equippedArmorHead[i]);
                            }
                            if (gc.sessionData.defaultArmorHead[i] != null)
                            {
                                data.defaultArmorHead[i] = GetItemLight(gc.sessionData.defaultArmorHead[i]);
                            }
                        }
                        data.skillPoints = gc.sessionData.skillPoints;
                        data.skillLevel = gc.sessionData.skillLevel;
                        try
                        {
                            data.electionScore = gc.sessionData.electionScore;
                        }
                        catch
                        {
                        }
                        try
                        {
                            data.electionBribedMob = gc.sessionData.electionBribedMob;
                        }
                        catch
                        {
                        }
                        try
                        {
                            data.setInitialCategories = gc.sessionData.setInitialCategories;
                            data.category1 = gc.sessionData.category1;
                            data.category2 = gc.sessionData.category2;
                            data.category3 = gc.sessionData.category3;
                        }
                        catch
                        {

                        }
                        data.drankAlcoholicBeverages = gc.sessionData.drankAlcoholicBeverages;
                        try
                        {
                            data.firesExtinguished = gc.sessionData.firesExtinguished;
                        }
                        catch
                        {
                        }
                        data.usedOnlyFists = gc.sessionData.usedOnlyFists;
                        data.bigQuest = gc.sessionData.bigQuest;
                        data.bigQuestStatusGame = gc.sessionData.bigQuestStatusGame;
                        data.bigQuestStatusTheme = gc.sessionData.bigQuestStatusTheme;
                        data.bigQuestCountGame = gc.sessionData.bigQuestCountGame;
                        data.bigQuestCountTheme = gc.sessionData.bigQuestCountTheme;
                        data.gangbangersKilled = gc.sessionData.gangbangersKilled;
                        data.gravestonesDestroyed = gc.sessionData.gravestonesDestroyed;
                        try
                        {
                            data.timeTakenTotal = gc.sessionData.timeTakenTotal;
                        }
                        catch
                        {
                        }
                        try
                        {
                            data.stockPrice = gc.sessionData.stockPrice;
                            data.currentStockPrice = gc.sessionData.currentStockPrice;
                        }
                        catch
                        {
                        }
                        data.skinColor = new Color32Light[30];
                        data.hairColor = new Color32Light[30];
                        data.facialHairColor = new Color32Light[30];
                        data.bodyColor = new Color32Light[30];
                        data.legsColor = new Color32Light[30];
                        data.eyesColor = new Color32Light[30];
                        // Color32 is a struct, so every one of the 30 slots gets a light color
                        // even when the session never set it; unset slots save as all-zero
                        // channels.
                        for (int i = 0; i < data.skinColor.Length; i++)
                        {
                            data.skinColor[i] = GetColor32Light(gc.sessionData.skinColor[i]);
                            data.hairColor[i] = GetColor32Light(gc.sessionData.hairColor[i]);
                            data.facialHairColor[i] = GetColor32Light(gc.sessionData.facialHairColor[i]);
                            data.bodyColor[i] = GetColor32Light(gc.sessionData.bodyColor[i]);
                            data.legsColor[i] = GetColor32Light(gc.sessionData.legsColor[i]);
                            data.eyesColor[i] = GetColor32Light(gc.sessionData.eyesColor[i]);
                        }
                        data.skinColorName = gc.sessionData.skinColorName;
                        data.hairColorName = gc.sessionData.hairColorName;
                        data.facialHairColorName = gc.sessionData.facialHairColorName;
                        data.hairType = gc.sessionData.hairType;
                        data.facialHairType = gc.sessionData.facialHairType;
                        data.headPieceType = gc.sessionData.headPieceType;
                        data.canHaveFacialHair = gc.sessionData.canHaveFacialHair;
                        data.cantShowHairUnderHeadPiece = gc.sessionData.cantShowHairUnderHeadPiece;
                        data.customCharacterData = gc.sessionData.customCharacterData;
                        data.endStats = gc.sessionData.endStats;
                        data.syringesIdentified = gc.sessionData.syringesIdentified;
                        data.syringeReferences = gc.sessionData.syringeReferences;
                        data.syringeColorsAvailable = gc.sessionData.syringeColorsAvailable;
                        data.questItemsGiven = gc.sessionData.questItemsGiven;
                        // Loadouts and starting items come from sessionDataBig rather than
                        // sessionData, and Load2 writes them back there.
                        data.loadoutsForMachine1 = gc.sessionDataBig.loadoutsForMachine1;
                        data.loadoutsForMachine2 = gc.sessionDataBig.loadoutsForMachine2;
                        data.loadoutsForMachine3 = gc.sessionDataBig.loadoutsForMachine3;
                        data.loadoutsForMachine4 = gc.sessionDataBig.loadoutsForMachine4;
                        data.characterStartingItems1 = gc.sessionDataBig.characterStartingItems1;
                        data.characterStartingItems2 = gc.sessionDataBig.characterStartingItems2;
                        data.characterStartingItems3 = gc.sessionDataBig.characterStartingItems3;
                        data.characterStartingItems4 = gc.sessionDataBig.characterStartingItems4;
                        data.usedChunks = gc.sessionData.usedChunks;
                        data.challenges = gc.sessionDataBig.challenges;
                        data.originalChallenges = gc.sessionDataBig.originalChallenges;
                        // The dictionary is stored as two parallel lists whose indexes match, key
                        // i with value i. Load2 rebuilds it pair by pair in the same order.
                        try
                        {
                            foreach (KeyValuePair<string, RandomList> listEntry in gc.sessionData.randomListTable)
                            {
                                data.randomListTableKeys.Add(listEntry.Key);
                                data.randomListTableObjects.Add(listEntry.Value);
                            }
                        }
                        catch
                        {
                            Debug.LogError("Couldn't Save rand data");
                        }
                        try
                        {
                            foreach (KeyValuePair<string, RandomList> listEntry in gc.sessionData.randomListTableStatic)
                            {
                                data.randomListTableStaticKeys.Add(listEntry.Key);
                                data.randomListTableStaticObjects.Add(listEntry.Value);
                            }
                        }
                        catch
                        {
                            Debug.LogError("Couldn't Save rand data 2");
                        }
                        data.coopMode = gc.sessionDataBig.coopMode;
                        data.fourPlayerMode = gc.sessionDataBig.fourPlayerMode;
                        data.threePlayer = gc.sessionDataBig.threePlayer;
                        data.multiplayerMode = gc.sessionDataBig.multiplayerMode;

                        // A client that has already finished the level saves the next level
                        // number. For example, curLevel 4 with finishedLevel true is stored as 5,
                        // so a restore resumes on level 5.
                        if (!gc.serverPlayer && gc.finishedLevel)
                        {
                            data.curLevel = gc.sessionDataBig.curLevel + 1;
                            try
                            {
                                data.curLevelActual = gc.sessionDataBig.curLevelActual + 1;
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            data.curLevel = gc.sessionDataBig.curLevel;
                            try
                            {
                                data.curLevelActual = gc.sessionDataBig.curLevelActual;
                            }
                            catch
                            {
                            }
                        }
                        data.curLevelEndless = gc.sessionDataBig.curLevelEndless;
                        data.didCanalHoles = gc.sessionData.didCanalHoles;
                        data.levelTheme = gc.levelTheme;

                        try
                        {
                            data.useCustomLevelChunks = gc.sessionDataBig.useCustomLevelChunks;
                        }
                        catch
                        {
                        }

                        // The campaign name is stored only for custom campaigns; otherwise an
                        // empty name is written. Load2 treats an empty or null name as "no custom
                        // campaign".
                        if (gc.customCampaign)
                        {
                            try
                            {
                                data.campaignName = gc.loadLevel.customCampaign.campaignName;
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            try
                            {
                                data.campaignName = "";
                            }
                            catch
                            {
                            }
                        }

                        // Chunk packs are saved by name only, from gc.loadLevel.chunkPacks. Load2
                        // reopens each pack file by that name.
                        data.chunkPackNames = new List<string>();
                        if (gc.sessionDataBig.useCustomLevelChunks)
                        {
                            try
                            {
                                for (int i = 0; i < gc.loadLevel.chunkPacks.Count; i++)
                                {
                                    data.chunkPackNames.Add(gc.loadLevel.chunkPacks[i].chunkPackName);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            try
                            {
                                data.chunkPackNames.Clear();
                            }
                            catch
                            {
                            }
                        }
                        
                        try
                        {
                            data.useOnlyChunkPackChunks = gc.sessionDataBig.useOnlyChunkPackChunks;
                        }
                        catch
                        {
                        }
                        data.continues = gc.sessionData.continues;

                        // The client variant also keeps this record in myClientData, so
                        // LoadClient3 can use it later without reading a file.
                        string saveName = "SavedGame";
                        if (gc.multiplayerMode)
                        {
                            if (gc.serverPlayer)
                            {
                                saveName = "SavedGameHost";
                            }
                            else
                            {
                                saveName = "SavedGameClient";
                                myClientData = data;
                            }
                        }

                        string saveSlot = gc.sessionDataBig.GetSaveSlotText();

                        // The console and UWP branches hand the whole record to the platform
                        // layer. The desktop branch below writes files and rotates backups.
                        if (gc.consoleVersion && !gc.fakeConsole)
                        {
                            gc.consoleFunctions.SaveData(data, saveSlot + saveName);
                        }
                        else if (gc.usingUWP)
                        {
                            gc.uwpFunctions.SaveData(data, saveSlot + saveName);
                        }
                        else
                        {
                            if (gc.usingUWP)
                            {
                                BinaryFormatter binaryFormatter = new BinaryFormatter();
                                FileStream file = File.Create(path + "/CloudData/" + saveSlot + saveName + ".dat");
                                binaryFormatter.Serialize(file, data);
                                file.Close();
                            }
                            else
                            {
                                // The snapshot is serialized into CloudData/Temp.dat first, so a
                                // failure during serialization leaves the existing save untouched.
                                BinaryFormatter binaryFormatter = new BinaryFormatter();
                                FileStream file = File.Create(path + "/CloudData/Temp.dat");
                                //Make sure a save file exists so that we can replace a copy of it with our temp save
                                if (!File.Exists(path + "/CloudData/" + saveSlot + saveName + ".dat"))
                                {
                                    File.Create(path + "/CloudData/" + saveSlot + saveName + ".dat").Close();
                                }
                                binaryFormatter.Serialize(file, data);
                                file.Close();

                                // File.Replace requires the destination to exist, which is why an
                                // empty file was created above. It moves Temp.dat into the save
                                // and moves the previous save to
                                // BackupData/{slot}Backup{name}.dat. For example, saves N-1 then N
                                // leave N in CloudData and N-1 in that backup file.
                                File.Replace(path + "/CloudData/Temp.dat", path + "/CloudData/" + saveSlot + saveName + ".dat", path + "/BackupData/" + saveSlot + "Backup" + saveName + ".dat");
                                // GDK builds also pass the record to gdkFunctions, after the local
                                // file is in place.
                                if (gc.usingGDK)
                                {
                                    gc.gdkFunctions.SaveData(data, saveSlot + saveName, binaryFormatter);
                                }
                            }

                            // Starts the second backup rotation 1.5 seconds later; see
                            // BackupSavedGame.
                            StartCoroutine(BackupSavedGame(path, saveSlot, data, saveName));

                            // The cloud upload uses the local file that File.Replace has just put
                            // in place.
                            gc.steamGog.CloudSave(path + "/CloudData/" + saveSlot + saveName + ".dat");
                        }
                    }
                }
                catch
                {
                    // Any failure in the whole save, including an out-of-range index, a missing
                    // folder or a serialization error, ends here with only a log line.
                    Debug.LogError("Couldn't save game data!");
                }
            }
        }
    }
    
    /// <summary>
    /// After a 1.5 second delay, writes the same snapshot into BackupData and rotates the older
    /// backup into a file ending in "2". That "2" file is what Load reads on its second try.
    /// </summary>
    private IEnumerator BackupSavedGame(string myDataPath, string saveSlot, SaveGameData data, string saveName)
    {
        // The delay gives Save's own File.Replace a head start, since both steps touch
        // BackupData/{slot}Backup{name}.dat.
        yield return new WaitForSeconds(1.5f);
        if (gc.usingUWP)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            FileStream file = File.Create(myDataPath + "/BackupData/" + saveSlot + "Backup" + saveName + ".dat");
            binaryFormatter.Serialize(file, data);
            file.Close();
        }
        else
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            FileStream file = File.Create(myDataPath + "/BackupData/Temp.dat");
            binaryFormatter.Serialize(file, data);
            file.Close();

            // Trace after Save of snapshot N: Backup{name}.dat held N-1 and now receives N, while
            // N-1 moves to Backup{name}2.dat. So the file a second-try load reads is the save from
            // before the latest one.
            File.Replace(myDataPath + "/BackupData/Temp.dat", myDataPath + "/BackupData/" + saveSlot + "Backup" + saveName + ".dat", myDataPath + "/BackupData/" + saveSlot + "Backup" + saveName + "2.dat");
        }
    }

    /// <summary>
    /// Starts loading the solo or host save. secondTry selects the rotated backup file, and the
    /// work continues in Load2, or in a platform loader tagged "Load".
    /// </summary>
    public void Load(bool secondTry, bool isMultiplayer)
    {
        gc = GameController.gameController;
        string saveName = "SavedGame";
        if (isMultiplayer)
        {
            saveName = "SavedGameHost";
        }

        string saveSlot = gc.sessionDataBig.GetSaveSlotText();
        // Desktop paths are relative to the data folder chosen below. For example, with slot text
        // "S1" the first try reads /CloudData/S1SavedGame.dat.
        string filePath = "/CloudData/" + saveSlot + saveName + ".dat";
        if (secondTry)
        {
            // The second try reads BackupData/{slot}Backup{name}2.dat, the older of the two
            // rotated backups written by BackupSavedGame.
            filePath = "/BackupData/" + saveSlot + "Backup" + saveName + "2.dat";
        }
        // secondTry is passed on so platform loaders can choose their own fallback source.
        if (gc.consoleVersion && !gc.fakeConsole)
        {
            gc.consoleFunctions.LoadData(saveSlot + saveName, "Load", secondTry);
        }
        else if (gc.usingUWP)
        {
            gc.uwpFunctions.LoadData(saveSlot + saveName, "Load", secondTry);
        }
        else if (gc.usingGDK)
        {
            gc.gdkFunctions.LoadData(saveSlot + saveName, "Load", secondTry);
        }
        else
        {
            string path = Application.persistentDataPath;
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
            {
                path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }
            
            // Existence is checked here; Load2 reopens the file and parses it inside its try
            // block.
            if (File.Exists(path + filePath))
            {
                Load2(secondTry, true, null, isMultiplayer);
            }
            else
            {
                Load2(secondTry, false, null, isMultiplayer);
            }
        }
    }

    /// <summary>
    /// Applies a solo or host save to the session. It reads the record, restores every session
    /// field, reloads any custom campaign and chunk packs, and sets loadedGame. On failure or a
    /// missing file it retries once from the rotated backup on desktop.
    /// </summary>
    public void Load2(bool secondTry, bool foundFile, object mySaveObject, bool isMultiplayer)
    {
        gc = GameController.gameController;
        string saveName = "SavedGame";
        if (isMultiplayer)
        {
            saveName = "SavedGameHost";
        }

        string saveSlot = gc.sessionDataBig.GetSaveSlotText();
        string filePath = "/CloudData/" + saveSlot + saveName + ".dat";
        if (secondTry)
        {
            filePath = "/BackupData/" + saveSlot + "Backup" + saveName + "2.dat";
        }
        if (foundFile)
        {
            // Declared outside the try so the catch can close a stream left open when
            // deserialization throws.
            FileStream file = null;
            try
            {
                SaveGameData data = null;
                
                // The same source rule as IsValid2: a supplied object on console, UWP or when
                // passed in, otherwise the desktop file at filePath.
                if ((gc.consoleVersion || gc.usingUWP || mySaveObject != null) && !gc.fakeConsole)
                {
                    data = (SaveGameData)mySaveObject;
                }
                else
                {
                    string path = Application.persistentDataPath;
                    if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
                    {
                        path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                    }

                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    file = File.Open(path + filePath, FileMode.Open);
                    data = (SaveGameData)binaryFormatter.Deserialize(file);
                    file.Close();
                }

                // From here session fields are overwritten with the saved values. An exception
                // part way through leaves the session partly restored before the catch runs.
                gc.sessionData.randomSeedLetter = data.randomSeedLetter;
                gc.sessionData.randomSeedNum = data.randomSeedNum;
                try
                {
                    gc.sessionData.gameCode = data.gameCode;
                }
                catch
                {
                }
                gc.sessionData.filled = data.filled;
                gc.sessionData.agentName = data.agentName;
                gc.sessionData.agentOriginalName = data.agentOriginalName;
                gc.sessionData.gender = data.gender;
                gc.sessionData.firstName = data.firstName;
                gc.sessionData.lastName = data.lastName;
                gc.sessionData.health = data.health;
                // In multiplayer slot 1 is never restored at zero health. For example, a saved
                // health[1] of 0 becomes 1. The array is assigned, not copied, so the record's
                // array changes too.
                try
                {
                    if (isMultiplayer)
                    {
                        if (gc.sessionData.health[1] == 0)
                        {
                            gc.sessionData.health[1] = 1;
                        }
                    }
                }
                catch
                {

                }
                gc.sessionData.healthMax = data.healthMax;
                gc.sessionData.health = data.health;
                gc.sessionData.ghost = data.ghost;
                try
                {
                    // In multiplayer slot 1 is also forced out of the ghost state after loading.
                    if (isMultiplayer)
                    {
                        gc.sessionData.ghost[1] = false;
                    }
                }
                catch
                {

                }
                gc.sessionData.zombified = data.zombified;
                gc.sessionData.loud = data.loud;
                gc.sessionData.shapeShifter = data.shapeShifter;
                try
                {
                    gc.sessionData.electronic = data.electronic;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.bodyGuarded = data.bodyGuarded;
                }
                catch
                {

                }
                gc.sessionData.inhuman = data.inhuman;
                try
                {
                    gc.sessionData.preventStatusEffects = data.preventStatusEffects;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.preventsMindControl = data.preventsMindControl;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.wontFlee = data.wontFlee;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.mustFlee = data.mustFlee;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.beast = data.beast;
                }
                catch
                {

                }
                gc.sessionData.enforcer = data.enforcer;
                try
                {
                    gc.sessionData.firefighter = data.firefighter;
                }
                catch
                {

                }
                gc.sessionData.shirtless = data.shirtless;
                gc.sessionData.pantsless = data.pantsless;
                gc.sessionData.scary = data.scary;
                try
                {
                    gc.sessionData.scary2 = data.scary2;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.ownersNotHostile = data.ownersNotHostile;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.bigCollider = data.bigCollider;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.hasMindControl = data.hasMindControl;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.bodyguardedWantsRevenge = data.bodyguardedWantsRevenge;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.feelingLucky = data.feelingLucky;
                    gc.sessionData.feelingUnlucky = data.feelingUnlucky;
                }
                catch
                {

                }
                gc.sessionData.confused = data.confused;
                try
                {
                    gc.sessionData.diminutive = data.diminutive;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.mechHealth = data.mechHealth;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.upperCrusty = data.upperCrusty;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.aboveTheLaw = data.aboveTheLaw;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.copsDontCare = data.copsDontCare;
                }
                catch
                {

                }
                try
                {
                    gc.sessionData.superSpecialAbility = data.superSpecialAbility;
                }
                catch
                {

                }
                gc.sessionData.hardToSeeFromDistance = data.hardToSeeFromDistance;
                gc.sessionData.timeSinceLastTookDrugs = data.timeSinceLastTookDrugs;
                gc.sessionData.enduranceStatDefault = data.enduranceStatDefault;
                gc.sessionData.enduranceStatMod = data.enduranceStatMod;
                gc.sessionData.speedMax = data.speedMax;
                gc.sessionData.speedStatDefault = data.speedStatDefault;
                gc.sessionData.speedStatMod = data.speedStatMod;
                gc.sessionData.strength = data.strength;
                gc.sessionData.strengthMax = data.strengthMax;
                gc.sessionData.strengthStatDefault = data.strengthStatDefault;
                gc.sessionData.strengthStatMod = data.strengthStatMod;
                gc.sessionData.accuracyStatDefault = data.accuracyStatDefault;
                gc.sessionData.accuracyStatMod = data.accuracyStatMod;
                gc.sessionData.critChance = data.critChance;
                gc.sessionData.employerNum = data.employerNum;
                gc.sessionData.debtAmount = data.debtAmount;
                try
                {
                    gc.sessionData.revenueAmount = data.revenueAmount;
                }
                catch
                {
                }
                try
                {
                    gc.sessionData.investment = data.investment;
                }
                catch
                {
                }
                try
                {
                    gc.sessionData.specialAbilityCount = data.specialAbilityCount;
                }
                catch
                {
                }
                try
                {
                    gc.sessionData.levelsGained = data.levelsGained;
                }
                catch
                {
                }
                gc.sessionData.deathMethod = data.deathMethod;
                gc.sessionData.deathMethodItem = data.deathMethodItem;
                gc.sessionData.deathMethodObject = data.deathMethodObject;
                gc.sessionData.deathKiller = data.deathKiller;
                gc.sessionData.modMeleeSkill = data.modMeleeSkill;
                gc.sessionData.modGunSkill = data.modGunSkill;
                gc.sessionData.modToughness = data.modToughness;
                gc.sessionData.modVigilant = data.modVigilant;
                // The slot this save was made from is handed to GameController as
                // loadedPlayerColor.
                try
                {
                    gc.loadedPlayerColor = data.playerColor;
                }
                catch
                {
                }
                // The loop follows the saved array's length, so the session array must be at least
                // as long as the save's 30 slots. Saved null slots become empty lists.
                for (int i = 0; i < data.statusEffectList.Length; i++)
                {
                    gc.sessionData.statusEffectList[i] = new List<StatusEffect>();
                    if (data.statusEffectList[i] != null)
                    {
                        for (int j = 0; j < data.statusEffectList[i].Count; j++)
                        {
                            StatusEffect info = GetStatusEffect(data.statusEffectList[i][j]);
                            gc.sessionData.statusEffectList[i].Add(info);
                        }
                    }
                }

                for (int i = 0; i < data.invItemList.Length; i++)
                {
                    gc.sessionData.invItemList[i] = new List<InvItem>();
                    if (data.invItemList[i] != null)
                    {

                        for (int j = 0; j < data.invItemList[i].Count; j++)
                        {
                            // GetItem also reloads each item's sprite, so restored inventory is
                            // ready to display.
                            InvItem info = GetItem(data.invItemList[i][j]);
                            gc.sessionData.invItemList[i].Add(info);
                        }
                    }
                }

                for (int i = 0; i < data.traitList.Length; i++)
                {
                    gc.sessionData.traitList[i] = new List<Trait>();
                    if (data.traitList[i] != null)
                    {
                        for (int j = 0; j < data.traitList[i].Count; j++)
                        {
                            Trait info = data.traitList[i][j];
                            gc.sessionData.traitList[i].Add(info);
                        }
                    }
                }
                // If the saved shownTraits is missing or malformed, the session's copy is reset to
                // 30 empty lists instead of failing the load.
                try
                {
                    for (int i = 0; i < data.shownTraits.Length; i++)
                    {
                        gc.sessionData.shownTraits[i] = new List<string>();
                        if (data.shownTraits[i] != null)
                        {
                            for (int j = 0; j < data.shownTraits[i].Count; j++)
                            {
                                string info = data.shownTraits[i][j];
                                gc.sessionData.shownTraits[i].Add(info);
                            }
                        }
                    }
                }
                catch
                {
                    gc.sessionData.shownTraits = new List<string>[30];
                    for (int i = 0; i < 30; i++)
                    {
                        gc.sessionData.shownTraits[i] = new List<string>();
                    }
                }
                // The five equipment arrays are replaced with fresh 30-slot arrays, so any slot
                // with no saved item ends up null.
                gc.sessionData.equippedWeapon = new InvItem[30];
                gc.sessionData.equippedSpecialAbility = new InvItem[30];
                gc.sessionData.equippedArmor = new InvItem[30];
                gc.sessionData.equippedArmorHead = new InvItem[30];
                gc.sessionData.defaultArmorHead = new InvItem[30];
                for (int i = 0; i < gc.sessionData.equippedWeapon.Length; i++)
                {
                    if (data.equippedWeapon[i] != null)
                    {
                        gc.sessionData.equippedWeapon[i] = GetItem(data.equippedWeapon[i]);
                    }
                    if (data.equippedSpecialAbility[i] != null)
                    {
                        gc.sessionData.equippedSpecialAbility[i] = GetItem(data.equippedSpecialAbility[i]);
                    }
                    if (data.equippedArmor[i] != null)
                    {
                        gc.sessionData.equippedArmor[i] = GetItem(data.equippedArmor[i]);
                    }
                    if (data.equippedArmorHead[i] != null)
                    {
                        gc.sessionData.equippedArmorHead[i] = GetItem(data.equippedArmorHead[i]);
                    }
                    if (data.defaultArmorHead[i] != null)
                    {
                        gc.sessionData.defaultArmorHead[i] = GetItem(data.defaultArmorHead[i]);
                    }
                }
                gc.sessionData.skillPoints = data.skillPoints;
                gc.sessionData.skillLevel = data.skillLevel;
                try
                {
                    gc.sessionData.electionScore = data.electionScore;
                }
                catch
                {
                }
                try
                {
                    gc.sessionData.electionBribedMob = data.electionBribedMob;
                }
                catch
                {
                }
                try
                {
                    gc.sessionData.setInitialCategories = data.setInitialCategories;
                    gc.sessionData.category1 = data.category1;
                    gc.sessionData.category2 = data.category2;
                    gc.sessionData.category3 = data.category3;
                }
                catch
                {
                }
                gc.sessionData.drankAlcoholicBeverages = data.drankAlcoholicBeverages;
                try
                {
                    gc.sessionData.firesExtinguished = data.firesExtinguished;
                }
                catch
                {
                }
                gc.sessionData.usedOnlyFists = data.usedOnlyFists;
                gc.sessionData.bigQuest = data.bigQuest;
                gc.sessionData.bigQuestStatusGame = data.bigQuestStatusGame;
                gc.sessionData.bigQuestStatusTheme = data.bigQuestStatusTheme;
                gc.sessionData.bigQuestCountGame = data.bigQuestCountGame;
                gc.sessionData.bigQuestCountTheme = data.bigQuestCountTheme;
                gc.sessionData.gangbangersKilled = data.gangbangersKilled;
                gc.sessionData.gravestonesDestroyed = data.gravestonesDestroyed;
                try
                {
                    gc.sessionData.timeTakenTotal = data.timeTakenTotal;
                }
                catch
                {
                }
                try
                {
                    gc.sessionData.stockPrice = data.stockPrice;
                    gc.sessionData.currentStockPrice = data.currentStockPrice;
                }
                catch
                {
                }
                // Color arrays are rebuilt, and a null saved color leaves that slot as the zeroed
                // default Color32.
                gc.sessionData.skinColor = new Color32[30];
                gc.sessionData.hairColor = new Color32[30];
                gc.sessionData.facialHairColor = new Color32[30];
                gc.sessionData.bodyColor = new Color32[30];
                gc.sessionData.legsColor = new Color32[30];
                gc.sessionData.eyesColor = new Color32[30];
                for (int i = 0; i < gc.sessionData.skinColor.Length; i++)
                {
                    if (data.skinColor[i] != null)
                    {
                        gc.sessionData.skinColor[i] = GetColor32(data.skinColor[i]);
                    }
                    if (data.hairColor[i] != null)
                    {
                        gc.sessionData.hairColor[i] = GetColor32(data.hairColor[i]);
                    }
                    if (data.facialHairColor[i] != null)
                    {
                        gc.sessionData.facialHairColor[i] = GetColor32(data.facialHairColor[i]);
                    }
                    if (data.bodyColor[i] != null)
                    {
                        gc.sessionData.bodyColor[i] = GetColor32(data.bodyColor[i]);
                    }
                    if (data.legsColor[i] != null)
                    {
                        gc.sessionData.legsColor[i] = GetColor32(data.legsColor[i]);
                    }
                    if (data.eyesColor[i] != null)
                    {
                        gc.sessionData.eyesColor[i] = GetColor32(data.eyesColor[i]);
                    }
                }
                gc.sessionData.skinColorName = data.skinColorName;
                gc.sessionData.hairColorName = data.hairColorName;
                gc.sessionData.facialHairColorName = data.facialHairColorName;
                gc.sessionData.hairType = data.hairType;
                gc.sessionData.facialHairType = data.facialHairType;
                gc.sessionData.headPieceType = data.headPieceType;
                gc.sessionData.canHaveFacialHair = data.canHaveFacialHair;
                gc.sessionData.cantShowHairUnderHeadPiece = data.cantShowHairUnderHeadPiece;
                gc.sessionData.customCharacterData = data.customCharacterData;
                gc.sessionData.endStats = data.endStats;
                gc.sessionData.syringesIdentified = data.syringesIdentified;
                gc.sessionData.syringeReferences = data.syringeReferences;
                gc.sessionData.syringeColorsAvailable = data.syringeColorsAvailable;
                gc.sessionData.questItemsGiven = data.questItemsGiven;

                // Loadouts and starting items are restored together; if one throws, the ones after
                // it keep their current values.
                try
                {
                    gc.sessionDataBig.loadoutsForMachine1 = data.loadoutsForMachine1;
                    gc.sessionDataBig.loadoutsForMachine2 = data.loadoutsForMachine2;
                    gc.sessionDataBig.loadoutsForMachine3 = data.loadoutsForMachine3;
                    gc.sessionDataBig.loadoutsForMachine4 = data.loadoutsForMachine4;
                    gc.sessionDataBig.characterStartingItems1 = data.characterStartingItems1;
                    gc.sessionDataBig.characterStartingItems2 = data.characterStartingItems2;
                    gc.sessionDataBig.characterStartingItems3 = data.characterStartingItems3;
                    gc.sessionDataBig.characterStartingItems4 = data.characterStartingItems4;
                }
                catch
                {
                }
                gc.sessionData.usedChunks = data.usedChunks;
                gc.sessionDataBig.challenges = data.challenges;
                gc.sessionDataBig.originalChallenges = data.originalChallenges;
                // The challenge lists are mirrored onto GameController before SetDailyRunText
                // runs, so that call sees the loaded challenges.
                gc.challenges = gc.sessionDataBig.challenges;
                gc.originalChallenges = gc.sessionDataBig.originalChallenges;
                gc.SetDailyRunText();
                try
                {
                    // The table is cleared and rebuilt from the parallel lists. A duplicate key or
                    // a shorter value list throws, leaving the pairs added so far and logging an
                    // error.
                    gc.sessionData.randomListTable.Clear();
                    for (int i = 0; i < data.randomListTableKeys.Count; i++)
                    {
                        gc.sessionData.randomListTable.Add(data.randomListTableKeys[i], data.randomListTableObjects[i]);
                    }
                }
                catch
                {
                    Debug.LogError("Couldn't Load rand data");
                }
                try
                {
                    gc.sessionData.randomListTableStatic.Clear();
                    for (int i = 0; i < data.randomListTableStaticKeys.Count; i++)
                    {
                        gc.sessionData.randomListTableStatic.Add(data.randomListTableStaticKeys[i], data.randomListTableStaticObjects[i]);
                    }
                }
                catch
                {
                    Debug.LogError("Couldn't Load rand data 2");
                }
                gc.sessionDataBig.coopMode = data.coopMode;
                gc.sessionDataBig.fourPlayerMode = data.fourPlayerMode;
                gc.sessionDataBig.threePlayer = data.threePlayer;
                gc.sessionDataBig.multiplayerMode = data.multiplayerMode;
                gc.sessionDataBig.curLevel = data.curLevel;
                Debug.Log("CURLEVEL_20: " + gc.sessionDataBig.curLevel);
                gc.sessionDataBig.curLevelEndless = data.curLevelEndless;
                try
                {
                    gc.sessionDataBig.curLevelActual = data.curLevelActual;
                }
                catch
                {
                }
                gc.sessionData.didCanalHoles = data.didCanalHoles;
                gc.sessionData.levelTheme = data.levelTheme;

                try
                {
                    gc.sessionDataBig.useCustomLevelChunks = data.useCustomLevelChunks;
                }
                catch
                {
                }

                //Custom Campaign stuff
                try
                {
                    //Load custom campaign
                    if (data.campaignName != "" && data.campaignName != null)
                    {
                        // Both custom flags are set as soon as a name is present, even if the
                        // campaign file is not found below.
                        gc.customLevel = true;
                        gc.customCampaign = true;

                        string myDataPath = Application.persistentDataPath;
                        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
                        {
                            myDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                        }
                        // The campaign file is looked up under Campaigns first, then under
                        // CampaignDownloads, in a folder named after the campaign.
                        string customcampaignFilePath = "/Campaigns/";
                        string path = myDataPath + customcampaignFilePath + data.campaignName + "/" + data.campaignName + ".dat";
                        if (!File.Exists(path))
                        {
                            customcampaignFilePath = "/CampaignDownloads/";
                            path = myDataPath + customcampaignFilePath + data.campaignName + "/" + data.campaignName + ".dat";
                        }

                        if (File.Exists(path))
                        {
                            CampaignData mySaveData = null;
                            BinaryFormatter binaryFormatter = new BinaryFormatter();
                            // Campaign and chunk pack files are read with
                            // LevelEditor.SaveDataBinder, not with the default type binding used
                            // for save records.
                            binaryFormatter.Binder = new LevelEditor.SaveDataBinder();
                            file = File.Open(path, FileMode.Open);
                            mySaveData = (CampaignData)binaryFormatter.Deserialize(file);
                            file.Close();
                            // In multiplayer the loaded campaign is also stored in
                            // sessionDataBig.multCampaignData.
                            gc.loadLevel.customCampaign = mySaveData;
                            if (isMultiplayer)
                            {
                                gc.sessionDataBig.multCampaignData = mySaveData;
                            }

                            try
                            {
                                // A campaign with chunk packs turns on custom chunks and replaces
                                // gc.loadLevel.chunkPacks with the campaign's own list; the saved
                                // pack names below are then appended to it.
                                if (mySaveData.chunkPackToCampaignList.Count > 0)
                                {
                                    gc.sessionDataBig.useCustomLevelChunks = true;
                                    if (mySaveData.useOnlyChunkPacks)
                                    {
                                        gc.sessionDataBig.useOnlyChunkPackChunks = true;
                                    }
                                    gc.loadLevel.chunkPacks = mySaveData.chunkPackToCampaignList;
                                }
                            }
                            catch
                            {
                            }

                            Debug.Log("LOADED CUSTOM CAMPAIGN: " + gc.loadLevel.customCampaign.campaignName + " - " + gc.loadLevel.customCampaign.levelList.Count);
                        }
                    }
                }
                catch
                {
                    Debug.LogError("Couldn't load custom campaign");
                }

                // Each named pack is loaded on its own, so one missing or broken pack only logs an
                // error and the others still load. Packs are looked up under ChunkPacks, then
                // ChunkPackDownloads.
                foreach (string packName in data.chunkPackNames)
                {
                    try
                    {
                        if (packName != "" && packName != null)
                        {
                            gc.sessionDataBig.useCustomLevelChunks = true;
                            string myDataPath = Application.persistentDataPath;
                            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
                            {
                                myDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                            }
                            string chunkpackFilePath = "/ChunkPacks/";
                            string path = myDataPath + chunkpackFilePath + packName + "/" + packName + ".dat";
                            if (!File.Exists(path))
                            {
                                chunkpackFilePath = "/ChunkPackDownloads/";
                                path = myDataPath + chunkpackFilePath + packName + "/" + packName + ".dat";
                            }

                            if (File.Exists(path))
                            {
                                ChunkPackData mySaveData = null;
                                BinaryFormatter binaryFormatter = new BinaryFormatter();
                                binaryFormatter.Binder = new LevelEditor.SaveDataBinder();
                                file = File.Open(path, FileMode.Open);
                                mySaveData = (ChunkPackData)binaryFormatter.Deserialize(file);
                                file.Close();

                                gc.loadLevel.chunkPacks.Add(mySaveData);
                                if (isMultiplayer)
                                {
                                    // The multiplayer pack list is created on first use and then
                                    // grows by one entry per pack loaded here.
                                    if(gc.sessionDataBig.multChunkPackData == null)
                                    {
                                        gc.sessionDataBig.multChunkPackData = new List<ChunkPackData>();
                                    }
                                    gc.sessionDataBig.multChunkPackData.Add(mySaveData);
                                }

                                Debug.Log("LOADED CHUNK PACK: " + mySaveData.chunkPackName + " - " + mySaveData.chunkList.Count);
                            }
                        }
                    }
                    catch
                    {
                        Debug.LogError("Couldn't load ChunkPack: " + packName);
                    }
                }
                try
                {
                    // Restored after the campaign step, so the saved flag wins. For example, a
                    // campaign that sets useOnlyChunkPacks true is overridden by a saved false.
                    gc.sessionDataBig.useOnlyChunkPackChunks = data.useOnlyChunkPackChunks;
                }
                catch
                {
                }

                gc.sessionData.continues = data.continues;

                // Both flags are set only when every step above completed without reaching the
                // outer catch.
                loadedGame = true;
                loadingSavedGame = true;
            }
            catch
            {
                // On desktop a failed first read closes any open stream, copies the bad file aside
                // with CopyToCorrupted, and retries once from the backup via Load(true).
                if (!secondTry && !gc.usingUWP)
                {
                    if (!gc.consoleVersion || gc.fakeConsole)
                    {
                        Debug.LogError("Failed to Load SavedGame, Trying Backup");

                        try
                        {
                            if (file != null)
                            {
                                file.Close();
                            }
                        }
                        catch
                        {

                        }

                        gc.unlocks.CopyToCorrupted(filePath, saveName + ".dat", saveSlot);

                        // The retry goes back through Load, so the backup's existence is checked
                        // before Load2 runs again with secondTry true.
                        Load(true, isMultiplayer);
                    }
                    else
                    {
                        Debug.LogError("Failed to Load Saved Game!");

                        try
                        {
                            if (file != null)
                            {
                                file.Close();
                            }
                        }
                        catch
                        {

                        }

                        // On console there is no backup retry; the failed save is only copied
                        // aside, under the "2.dat" name.
                        gc.unlocks.CopyToCorrupted(filePath, saveName + "2.dat", saveSlot);
                    }
                }
                else
                {
                    // A failed backup, or any failure on UWP, ends the load here, and loadedGame
                    // keeps its previous value.
                    Debug.LogError("Failed to Load Saved Game!");

                    try
                    {
                        if (file != null)
                        {
                            file.Close();
                        }
                    }
                    catch
                    {

                    }
                    gc.unlocks.CopyToCorrupted(filePath, saveName + "2.dat", saveSlot);
                }
            }
        }
        else
        {
            // A missing file on the first desktop try also falls back to the backup. A missing
            // backup, or a missing file on console or UWP, simply returns without loading.
            if (!secondTry && !gc.usingUWP)
            {
                //If we were able to get to the point where we had no save data (and we weren't on console) then either the files are missing (corrupted) or they don't actually have a save (corrupted) so lets try a backup
                if (!gc.consoleVersion || gc.fakeConsole)
                {
                    Debug.Log("Failed to Load SavedGame (File Not Found), Trying Backup");

                    Load(true, isMultiplayer);
                }
            }
        }
    }

    /// <summary>
    /// Hands straight to LoadClient3, which applies the client record already held in myClientData;
    /// the secondTry argument is not passed on.
    /// </summary>
    public void LoadClient(bool secondTry)
    {
        LoadClient3();
    }

    /// <summary>
    /// Reads the client save, or takes the supplied object, into myClientData without applying it
    /// to the session. On a desktop failure it copies the file aside and calls LoadClient(true).
    /// </summary>
    public void LoadClient2(bool secondTry, bool foundFile, object mySaveObject)
    {
        gc = GameController.gameController;
        string saveSlot = gc.sessionDataBig.GetSaveSlotText();
        string filePath = "/CloudData/" + saveSlot + "SavedGameClient.dat";
        if (secondTry)
        {
            // The second-try path points at the client's rotated backup,
            // BackupSavedGameClient2.dat.
            filePath = "/BackupData/" + saveSlot + "BackupSavedGameClient2.dat";
        }
        if (foundFile)
        {
            FileStream file = null;
            try
            {
                SaveGameData data = null;

                // The same source rule as Load2: a supplied object on console, UWP or when passed
                // in, otherwise the desktop file.
                if ((gc.consoleVersion || gc.usingUWP || mySaveObject != null) && !gc.fakeConsole)
                {
                    data = (SaveGameData)mySaveObject;
                }
                else
                {
                    string path = Application.persistentDataPath;
                    if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
                    {
                        path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                    }

                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    file = File.Open(path + filePath, FileMode.Open);
                    data = (SaveGameData)binaryFormatter.Deserialize(file);
                    file.Close();
                }

                // Only the cached record changes here; LoadClient3 is what copies it into the
                // session.
                myClientData = data;
            }
            catch
            {
                if (!secondTry && !gc.usingUWP)
                {
                    if (!gc.consoleVersion || gc.fakeConsole)
                    {
                        Debug.LogError("Failed to Load SavedGameClient, Trying Backup");

                        try
                        {
                            if (file != null)
                            {
                                file.Close();
                            }
                        }
                        catch
                        {

                        }

                        gc.unlocks.CopyToCorrupted(filePath, "SavedGameClient.dat", saveSlot);

                        // The retry goes through LoadClient, which applies whatever myClientData
                        // holds rather than reading the backup file.
                        LoadClient(true);
                    }
                    else
                    {
                        Debug.LogError("Failed to Load Saved Game!");

                        try
                        {
                            if (file != null)
                            {
                                file.Close();
                            }
                        }
                        catch
                        {

                        }

                        gc.unlocks.CopyToCorrupted(filePath, "BackupSavedGameClient2.dat", saveSlot);
                    }
                }
                else
                {
                    Debug.LogError("Failed to Load Saved Game!");

                    try
                    {
                        if (file != null)
                        {
                            file.Close();
                        }
                    }
                    catch
                    {

                    }

                    gc.unlocks.CopyToCorrupted(filePath, "BackupSavedGameClient2.dat", saveSlot);
                }
            }
        }
        else
        {
            // A missing client file on the first desktop try takes the same LoadClient(true)
            // route.
            if (!secondTry && !gc.usingUWP)
            {
                if (!gc.consoleVersion || gc.fakeConsole)
                {
                    Debug.LogError("Failed to Load SavedGameClient (File Not Found), Trying Backup");

                    LoadClient(true);
                }
            }
        }
    }

    /// <summary>
    /// Restores one client's character from myClientData into the slot this client now occupies.
    /// Per-character fields are copied from the saved slot to the current slot, and run-wide fields
    /// are copied whole. The restore is refused if the save's game code or names do not match.
    /// </summary>
    public void LoadClient3()
    {
        SaveGameData data = myClientData;

        // myClientData is read without a null check, so Save, IsValid2 or LoadClient2 must have
        // filled it first.
        gc.loadedPlayerColor = data.playerColor;
        int playerColor = gc.playerAgent.playerColor;
        int loadedPlayerColor = gc.loadedPlayerColor;

        //Slotting in their old save data into their current data slot
        gc.loadedClientData = true;
        
        // loadedClientData has already been set true above, whether or not the restore below goes
        // ahead.
        bool restoreGood = true;
        // The restore needs the saved game code to equal this player agent's code, and the saved
        // slot's names to be non-empty. Otherwise the fail flag is set and nothing is copied.
        if (data.gameCode != gc.playerAgent.oma.gameCode || data.agentName[loadedPlayerColor] == "" || data.agentName[loadedPlayerColor] == null ||
            data.agentOriginalName[loadedPlayerColor] == "" || data.agentOriginalName[loadedPlayerColor] == null)
        {
            gc.clientRestoringCharacter = false;
            gc.clientRestoringCharacterFail = true;
            restoreGood = false;
        }

        if (restoreGood)
        {
            Debug.Log("FILLLLEEEEEEEEEED: " + data.filled[loadedPlayerColor] + " - " + playerColor);
            // Tells the rest of the session that a client character is being restored from its
            // save.
            gc.sessionDataBig.restoringClientGame = true;
            // The slot is remapped. For example, a character saved from slot 2 that now joins as
            // slot 3 gets every field from data[2] written into session[3].
            gc.sessionData.filled[playerColor] = data.filled[loadedPlayerColor];
            gc.sessionData.agentName[playerColor] = data.agentName[loadedPlayerColor];
            gc.sessionData.agentOriginalName[playerColor] = data.agentOriginalName[loadedPlayerColor];
            gc.sessionData.gender[playerColor] = data.gender[loadedPlayerColor];
            gc.sessionData.firstName[playerColor] = data.firstName[loadedPlayerColor];
            gc.sessionData.lastName[playerColor] = data.lastName[loadedPlayerColor];
            gc.sessionData.health[playerColor] = data.health[loadedPlayerColor];
            gc.sessionData.healthMax[playerColor] = data.healthMax[loadedPlayerColor];
            gc.sessionData.health[playerColor] = data.health[loadedPlayerColor];
            gc.sessionData.ghost[playerColor] = data.ghost[loadedPlayerColor];
            gc.sessionData.zombified[playerColor] = data.zombified[loadedPlayerColor];
            gc.sessionData.loud[playerColor] = data.loud[loadedPlayerColor];
            gc.sessionData.shapeShifter[playerColor] = data.shapeShifter[loadedPlayerColor];
            try
            {
                gc.sessionData.electronic[playerColor] = data.electronic[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.bodyGuarded[playerColor] = data.bodyGuarded[loadedPlayerColor];
            }
            catch
            {

            }
            gc.sessionData.inhuman[playerColor] = data.inhuman[loadedPlayerColor];
            try
            {
                gc.sessionData.preventStatusEffects[playerColor] = data.preventStatusEffects[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.preventsMindControl[playerColor] = data.preventsMindControl[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.wontFlee[playerColor] = data.wontFlee[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.mustFlee[playerColor] = data.mustFlee[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.beast[playerColor] = data.beast[loadedPlayerColor];
            }
            catch
            {

            }
            gc.sessionData.enforcer[playerColor] = data.enforcer[loadedPlayerColor];
            try
            {
                gc.sessionData.firefighter[playerColor] = data.firefighter[loadedPlayerColor];
            }
            catch
            {

            }
            gc.sessionData.shirtless[playerColor] = data.shirtless[loadedPlayerColor];
            gc.sessionData.pantsless[playerColor] = data.pantsless[loadedPlayerColor];
            gc.sessionData.scary[playerColor] = data.scary[loadedPlayerColor];
            try
            {
                gc.sessionData.scary2[playerColor] = data.scary2[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.ownersNotHostile[playerColor] = data.ownersNotHostile[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.bigCollider[playerColor] = data.bigCollider[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.hasMindControl[playerColor] = data.hasMindControl[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.bodyguardedWantsRevenge[playerColor] = data.bodyguardedWantsRevenge[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.feelingLucky[playerColor] = data.feelingLucky[loadedPlayerColor];
                gc.sessionData.feelingUnlucky[playerColor] = data.feelingUnlucky[loadedPlayerColor];
            }
            catch
            {

            }
            gc.sessionData.confused[playerColor] = data.confused[loadedPlayerColor];
            try
            {
                gc.sessionData.diminutive[playerColor] = data.diminutive[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.mechHealth[playerColor] = data.mechHealth[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.upperCrusty[playerColor] = data.upperCrusty[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.aboveTheLaw[playerColor] = data.aboveTheLaw[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.copsDontCare[playerColor] = data.copsDontCare[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.superSpecialAbility[playerColor] = data.superSpecialAbility[loadedPlayerColor];
            }
            catch
            {

            }
            gc.sessionData.hardToSeeFromDistance[playerColor] = data.hardToSeeFromDistance[loadedPlayerColor];
            gc.sessionData.timeSinceLastTookDrugs[playerColor] = data.timeSinceLastTookDrugs[loadedPlayerColor];
            gc.sessionData.enduranceStatDefault[playerColor] = data.enduranceStatDefault[loadedPlayerColor];
            gc.sessionData.enduranceStatMod[playerColor] = data.enduranceStatMod[loadedPlayerColor];
            gc.sessionData.speedMax[playerColor] = data.speedMax[loadedPlayerColor];
            gc.sessionData.speedStatDefault[playerColor] = data.speedStatDefault[loadedPlayerColor];
            gc.sessionData.speedStatMod[playerColor] = data.speedStatMod[loadedPlayerColor];
            gc.sessionData.strength[playerColor] = data.strength[loadedPlayerColor];
            gc.sessionData.strengthMax[playerColor] = data.strengthMax[loadedPlayerColor];
            gc.sessionData.strengthStatDefault[playerColor] = data.strengthStatDefault[loadedPlayerColor];
            gc.sessionData.strengthStatMod[playerColor] = data.strengthStatMod[loadedPlayerColor];
            gc.sessionData.accuracyStatDefault[playerColor] = data.accuracyStatDefault[loadedPlayerColor];
            gc.sessionData.accuracyStatMod[playerColor] = data.accuracyStatMod[loadedPlayerColor];
            gc.sessionData.critChance[playerColor] = data.critChance[loadedPlayerColor];
            gc.sessionData.employerNum[playerColor] = data.employerNum[loadedPlayerColor];
            gc.sessionData.debtAmount[playerColor] = data.debtAmount[loadedPlayerColor];
            try 
            { 
                gc.sessionData.investment[playerColor] = data.investment[loadedPlayerColor];
            }
            catch
            {

            }
            try 
            { 
                gc.sessionData.specialAbilityCount[playerColor] = data.specialAbilityCount[loadedPlayerColor];
            }
            catch
            {

            }
            try
            {
                gc.sessionData.levelsGained[playerColor] = data.levelsGained[loadedPlayerColor];
            }
            catch
            {

            }
            gc.sessionData.deathMethod[playerColor] = data.deathMethod[loadedPlayerColor];
            gc.sessionData.deathMethodItem[playerColor] = data.deathMethodItem[loadedPlayerColor];
            gc.sessionData.deathMethodObject[playerColor] = data.deathMethodObject[loadedPlayerColor];
            gc.sessionData.deathKiller[playerColor] = data.deathKiller[loadedPlayerColor];
            gc.sessionData.modMeleeSkill[playerColor] = data.modMeleeSkill[loadedPlayerColor];
            gc.sessionData.modGunSkill[playerColor] = data.modGunSkill[loadedPlayerColor];
            gc.sessionData.modToughness[playerColor] = data.modToughness[loadedPlayerColor];
            gc.sessionData.modVigilant[playerColor] = data.modVigilant[loadedPlayerColor];

            // The current slot's status effects, inventory and traits are replaced, not merged,
            // and a null saved slot leaves an empty list.
            gc.sessionData.statusEffectList[playerColor] = new List<StatusEffect>();
            if (data.statusEffectList[loadedPlayerColor] != null)
            {

                for (int i = 0; i < data.statusEffectList[loadedPlayerColor].Count; i++)
                {
                    StatusEffect info = GetStatusEffect(data.statusEffectList[loadedPlayerColor][i]);
                    gc.sessionData.statusEffectList[playerColor].Add(info);
                }
            }

            gc.sessionData.invItemList[playerColor] = new List<InvItem>();
            if (data.invItemList[loadedPlayerColor] != null)
            {
                for (int i = 0; i < data.invItemList[loadedPlayerColor].Count; i++)
                {
                    InvItem info = GetItem(data.invItemList[loadedPlayerColor][i]);
                    gc.sessionData.invItemList[playerColor].Add(info);
                }
            }

            gc.sessionData.traitList[playerColor] = new List<Trait>();
            if (data.traitList[loadedPlayerColor] != null)
            {
                for (int i = 0; i < data.traitList[loadedPlayerColor].Count; i++)
                {
                    Trait info = data.traitList[loadedPlayerColor][i];
                    gc.sessionData.traitList[playerColor].Add(info);
                }
            }
            //Need this failsafe because of how shownTraits can lead to errors if we copy it from one array to another
            try
            {
                // Slot 1 of shownTraits is copied to slot 1, whatever the player's current slot
                // is. A failure resets every slot to an empty list, as Load2 does.
                gc.sessionData.shownTraits[1] = new List<string>();
                if (data.shownTraits[1] != null)
                {
                    for (int j = 0; j < data.shownTraits[1].Count; j++)
                    {
                        string info = data.shownTraits[1][j];
                        gc.sessionData.shownTraits[1].Add(info);
                    }
                }
            }
            catch
            {
                gc.sessionData.shownTraits = new List<string>[30];
                for (int i = 0; i < 30; i++)
                {
                    gc.sessionData.shownTraits[i] = new List<string>();
                }
            }
            // The five equipment slots start as blank InvItem objects, so a slot with no saved
            // item ends up empty rather than null.
            gc.sessionData.equippedWeapon[playerColor] = new InvItem();
            gc.sessionData.equippedSpecialAbility[playerColor] = new InvItem();
            gc.sessionData.equippedArmor[playerColor] = new InvItem();
            gc.sessionData.equippedArmorHead[playerColor] = new InvItem();
            gc.sessionData.defaultArmorHead[playerColor] = new InvItem();
            if (data.equippedWeapon[loadedPlayerColor] != null)
            {
                gc.sessionData.equippedWeapon[playerColor] = GetItem(data.equippedWeapon[loadedPlayerColor]);
            }
            if (data.equippedSpecialAbility[loadedPlayerColor] != null)
            {
                gc.sessionData.equippedSpecialAbility[playerColor] = GetItem(data.equippedSpecialAbility[loadedPlayerColor]);
            }
            if (data.equippedArmor[loadedPlayerColor] != null)
            {
                gc.sessionData.equippedArmor[playerColor] = GetItem(data.equippedArmor[loadedPlayerColor]);
            }
            if (data.equippedArmorHead[loadedPlayerColor] != null)
            {
                gc.sessionData.equippedArmorHead[playerColor] = GetItem(data.equippedArmorHead[loadedPlayerColor]);
            }
            if (data.defaultArmorHead[loadedPlayerColor] != null)
            {
                gc.sessionData.defaultArmorHead[playerColor] = GetItem(data.defaultArmorHead[loadedPlayerColor]);
            }
            
            // These fields are copied as whole values, not per slot, so the client's saved
            // run-wide progress overwrites the session's.
            gc.sessionData.skillPoints = data.skillPoints;
            gc.sessionData.skillLevel = data.skillLevel;
            try
            {
                gc.sessionData.electionScore = data.electionScore;
            }
            catch
            {
            }
            try
            {
                gc.sessionData.electionBribedMob = data.electionBribedMob;
            }
            catch
            {
            }
            try
            {
                gc.sessionData.setInitialCategories = data.setInitialCategories;
                gc.sessionData.category1 = data.category1;
                gc.sessionData.category2 = data.category2;
                gc.sessionData.category3 = data.category3;
            }
            catch
            {
            }
            gc.sessionData.drankAlcoholicBeverages = data.drankAlcoholicBeverages;
            try
            {
                gc.sessionData.firesExtinguished = data.firesExtinguished;
            }
            catch
            {
            }
            gc.sessionData.usedOnlyFists = data.usedOnlyFists;
            gc.sessionData.gangbangersKilled = data.gangbangersKilled;
            gc.sessionData.gravestonesDestroyed = data.gravestonesDestroyed;
            try
            {
                gc.sessionData.timeTakenTotal = data.timeTakenTotal;
            }
            catch
            {
            }
            try
            {
                gc.sessionData.stockPrice = data.stockPrice;
                gc.sessionData.currentStockPrice = data.currentStockPrice;
            }
            catch
            {
            }
            // bigQuest is remapped per slot, while its status and count fields are copied whole.
            gc.sessionData.bigQuest[playerColor] = data.bigQuest[loadedPlayerColor];
            gc.sessionData.bigQuestStatusGame = data.bigQuestStatusGame;
            gc.sessionData.bigQuestStatusTheme = data.bigQuestStatusTheme;
            gc.sessionData.bigQuestCountGame = data.bigQuestCountGame;
            gc.sessionData.bigQuestCountTheme = data.bigQuestCountTheme;
            try
            {
                gc.sessionData.revenueAmount = data.revenueAmount;
            }
            catch
            {
            }
            // Color slots are reset to zeroed Color32 values and then filled from the saved slot
            // when a saved color exists.
            gc.sessionData.skinColor[playerColor] = new Color32();
            gc.sessionData.hairColor[playerColor] = new Color32();
            gc.sessionData.facialHairColor[playerColor] = new Color32();
            gc.sessionData.bodyColor[playerColor] = new Color32();
            gc.sessionData.legsColor[playerColor] = new Color32();
            gc.sessionData.eyesColor[playerColor] = new Color32();
            if (data.skinColor[loadedPlayerColor] != null)
            {
                gc.sessionData.skinColor[playerColor] = GetColor32(data.skinColor[loadedPlayerColor]);
            }
            if (data.hairColor[loadedPlayerColor] != null)
            {
                gc.sessionData.hairColor[playerColor] = GetColor32(data.hairColor[loadedPlayerColor]);
            }
            if (data.facialHairColor[loadedPlayerColor] != null)
            {
                gc.sessionData.facialHairColor[playerColor] = GetColor32(data.facialHairColor[loadedPlayerColor]);
            }
            if (data.bodyColor[loadedPlayerColor] != null)
            {
                gc.sessionData.bodyColor[playerColor] = GetColor32(data.bodyColor[loadedPlayerColor]);
            }
            if (data.legsColor[loadedPlayerColor] != null)
            {
                gc.sessionData.legsColor[playerColor] = GetColor32(data.legsColor[loadedPlayerColor]);
            }
            if (data.eyesColor[loadedPlayerColor] != null)
            {
                gc.sessionData.eyesColor[playerColor] = GetColor32(data.eyesColor[loadedPlayerColor]);
            }
            gc.sessionData.skinColorName[playerColor] = data.skinColorName[loadedPlayerColor];
            gc.sessionData.hairColorName[playerColor] = data.hairColorName[loadedPlayerColor];
            gc.sessionData.facialHairColorName[playerColor] = data.facialHairColorName[loadedPlayerColor];
            gc.sessionData.hairType[playerColor] = data.hairType[loadedPlayerColor];
            gc.sessionData.facialHairType[playerColor] = data.facialHairType[loadedPlayerColor];
            gc.sessionData.headPieceType[playerColor] = data.headPieceType[loadedPlayerColor];
            gc.sessionData.canHaveFacialHair[playerColor] = data.canHaveFacialHair[loadedPlayerColor];
            gc.sessionData.cantShowHairUnderHeadPiece[playerColor] = data.cantShowHairUnderHeadPiece[loadedPlayerColor];
            gc.sessionData.customCharacterData[playerColor] = data.customCharacterData[loadedPlayerColor];
            gc.sessionData.endStats[playerColor] = data.endStats[loadedPlayerColor];
            // The syringe and quest-item state is copied whole, like the other run-wide fields.
            gc.sessionData.syringesIdentified = data.syringesIdentified;
            gc.sessionData.syringeReferences = data.syringeReferences;
            gc.sessionData.syringeColorsAvailable = data.syringeColorsAvailable;
            gc.sessionData.questItemsGiven = data.questItemsGiven;
            try
            {
                // The player agent gets the saved level number, which Save already advanced by one
                // for a client that had finished that level.
                gc.playerAgent.quitOnLevel = data.curLevel;
            }
            catch
            {
            }
            try
            {
                gc.sessionDataBig.loadoutsForMachine1 = data.loadoutsForMachine1;
                gc.sessionDataBig.loadoutsForMachine2 = data.loadoutsForMachine2;
                gc.sessionDataBig.loadoutsForMachine3 = data.loadoutsForMachine3;
                gc.sessionDataBig.loadoutsForMachine4 = data.loadoutsForMachine4;
                gc.sessionDataBig.characterStartingItems1 = data.characterStartingItems1;
                gc.sessionDataBig.characterStartingItems2 = data.characterStartingItems2;
                gc.sessionDataBig.characterStartingItems3 = data.characterStartingItems3;
                gc.sessionDataBig.characterStartingItems4 = data.characterStartingItems4;
            }
            catch
            {
            }

            // Both flags are set only when the game code and name check passed.
            loadedGame = true;
            loadingSavedGame = true;
        }
    }
}
