/*
 * Shows a special-ability icon that pops up above a playfield object. Awake fills shared static
 * sprites from the item dictionary and starts hidden. ShowIndicator picks a sprite and tint,
 * attaches the icon to a target and replays the popup animation. LateUpdate keeps the icon above
 * that target while it is visible, and Revert hides it and drops the target. The image's enabled
 * state serves as the "showing" flag; ShowIndicator sets it together with playfieldObject, and
 * Revert clears both together.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialAbilityIndicator : MonoBehaviour
{
    private void Awake()
    {
        this.gc = GameController.gameController;
        this.gr = this.gc.gameResources;
        // These sprites are static, so every indicator shares them and each instance's Awake
        // reloads the same itemDic keys.
        SpecialAbilityIndicator.chloroformSpr = this.gr.itemDic["ChloroformHankie"];
        SpecialAbilityIndicator.arrestSpr = this.gr.itemDic["Handcuffs"];
        SpecialAbilityIndicator.biteSpr = this.gr.itemDic["Bite"];
        SpecialAbilityIndicator.cannibalizeSpr = this.gr.itemDic["Cannibalize"];
        SpecialAbilityIndicator.tossSpr = this.gr.itemDic["Toss"];
        SpecialAbilityIndicator.possessSpr = this.gr.itemDic["Possess"];
        SpecialAbilityIndicator.stealSpr = this.gr.itemDic["StealingGlove"];
        SpecialAbilityIndicator.enslaveSpr = this.gr.itemDic["Enslave"];
        SpecialAbilityIndicator.waterCannonSpr = this.gr.itemDic["WaterCannon"];
        SpecialAbilityIndicator.mechTransformSpr = this.gr.itemDic["MechTransformIndicator"];
        this.animator = base.GetComponent<Animator>();
        this.tr = base.transform;
        // The icon is the Image on the first child. It starts hidden with the animator stopped, so
        // nothing plays until ShowIndicator.
        this.image = base.transform.GetChild(0).GetComponent<Image>();
        this.image.enabled = false;
        this.animator.enabled = false;
    }

    /// <summary>
    /// Shorthand with no extra info, which gives a white icon.
    /// </summary>
    public void ShowIndicator(PlayfieldObject myObject, string specialAbilityType)
    {
        this.ShowIndicator(myObject, specialAbilityType, "");
    }

    public void ShowIndicator(PlayfieldObject myObject, string specialAbilityType, string extraInfo)
    {
        // Acts only when switching targets or when hidden. Repeated calls for the object already
        // shown therefore don't restart the popup. While that object stays shown, a different
        // ability type is ignored until Revert.
        if (this.playfieldObject != myObject || !this.image.enabled)
        {
            // An unrecognised ability type keeps whatever sprite the image already had.
            if (!(specialAbilityType == "Chloroform"))
            {
                if (!(specialAbilityType == "Handcuffs"))
                {
                    if (!(specialAbilityType == "Bite"))
                    {
                        if (!(specialAbilityType == "Cannibalize"))
                        {
                            if (!(specialAbilityType == "Toss"))
                            {
                                if (!(specialAbilityType == "Possess"))
                                {
                                    if (!(specialAbilityType == "Steal"))
                                    {
                                        if (!(specialAbilityType == "Enslave"))
                                        {
                                            if (!(specialAbilityType == "WaterCannon"))
                                            {
                                                if (specialAbilityType == "MechTransform")
                                                {
                                                    this.image.sprite = SpecialAbilityIndicator.mechTransformSpr;
                                                }
                                            }
                                            else
                                            {
                                                this.image.sprite = SpecialAbilityIndicator.waterCannonSpr;
                                            }
                                        }
                                        else
                                        {
                                            this.image.sprite = SpecialAbilityIndicator.enslaveSpr;
                                        }
                                    }
                                    else
                                    {
                                        this.image.sprite = SpecialAbilityIndicator.stealSpr;
                                    }
                                }
                                else
                                {
                                    this.image.sprite = SpecialAbilityIndicator.possessSpr;
                                }
                            }
                            else
                            {
                                this.image.sprite = SpecialAbilityIndicator.tossSpr;
                            }
                        }
                        else
                        {
                            this.image.sprite = SpecialAbilityIndicator.cannibalizeSpr;
                        }
                    }
                    else
                    {
                        this.image.sprite = SpecialAbilityIndicator.biteSpr;
                    }
                }
                else
                {
                    this.image.sprite = SpecialAbilityIndicator.arrestSpr;
                }
            }
            else
            {
                this.image.sprite = SpecialAbilityIndicator.chloroformSpr;
            }
            // "Innocent" tints the icon reddish (255, 128, 128); "Guilty" and any other value give
            // white.
            if (extraInfo == "Innocent")
            {
                this.image.color = new Color32(byte.MaxValue, 128, 128, byte.MaxValue);
            }
            else if (!(extraInfo == "Guilty"))
            {
                this.image.color = Color.white;
            }
            else
            {
                this.image.color = Color.white;
            }
            this.image.enabled = true;
            this.playfieldObject = myObject;
            this.animator.enabled = true;
            // Replays the popup clip from its start on layer 0, after the image and target are
            // set.
            this.animator.Play("SpecialAbilityPopup", 0, 0f);
        }
    }

    /// <summary>
    /// Hides the icon and clears the target, so the next ShowIndicator call for any object replays
    /// the popup.
    /// </summary>
    public void Revert()
    {
        this.image.enabled = false;
        this.animator.enabled = false;
        this.playfieldObject = null;
    }

    /// <summary>
    /// Runs after Update, so the icon follows the target's position for this frame. It reads
    /// playfieldObject only while the image is enabled.
    /// </summary>
    private void LateUpdate()
    {
        if (this.image.enabled)
        {
            if (this.playfieldObject.playfieldObjectType == "Agent")
            {
                Agent agent = (Agent)this.playfieldObject;
                // For Agents the offset scales with the sprite's x scale: at 1.5 the icon sits 1.2
                // above the agent. Other objects use a fixed 0.64.
                this.tr.position = new Vector3(this.playfieldObject.tr.position.x, this.playfieldObject.tr.position.y + 0.8f * agent.agentSpriteTransform.localScale.x, this.playfieldObject.tr.position.z);
            }
            else
            {
                this.tr.position = new Vector3(this.playfieldObject.tr.position.x, this.playfieldObject.tr.position.y + 0.64f, this.playfieldObject.tr.position.z);
            }
        }
    }

    private GameController gc;

    private GameResources gr;

    /// <summary>
    /// The object the icon follows; null after Revert.
    /// </summary>
    public PlayfieldObject playfieldObject;

    public tk2dSprite spr;

    public SpriteRenderer spriteRenderer;

    public MeshRenderer meshRenderer;

    public Image image;

    public Transform tr;

    public Canvas canvas;

    public Animator animator;

    public static Sprite chloroformSpr;

    public static Sprite arrestSpr;

    public static Sprite biteSpr;

    public static Sprite cannibalizeSpr;

    public static Sprite tossSpr;

    public static Sprite possessSpr;

    public static Sprite stealSpr;

    public static Sprite enslaveSpr;

    public static Sprite waterCannonSpr;

    public static Sprite mechTransformSpr;
}
