/*
 * Drives a short pooled UI effect. Enabling it schedules DestroyMe after 0.9 seconds, which hands
 * the object back through Recycle. Disabling it restores unit scale so the next reuse starts at
 * normal size.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using Rewired.UI;
using System.Runtime.Serialization.Formatters.Binary;


public class UIAnim : MonoBehaviour
{
    public GameController gc;
    public Transform tr;
    public GameObject go;
    public PlayfieldObject playfieldObject;
    public int textOffset;
    public Animator animator;
    public Image image;
    public bool hasSetParent = false;

    void Awake()
    {
        gc = GameController.gameController;
        tr = transform;
        go = gameObject;
        animator = GetComponent<Animator>();
        image = GetComponent<Image>();
    }

    void OnEnable()
    {
        // Invoke finds DestroyMe by name, so renaming the method stops the timed recycle without a
        // compile error.
        Invoke("DestroyMe", .9f);
    }

    void OnDisable()
    {
        tr.localScale = new Vector3(1, 1, 1);
    }

    void Start()
    {
        
    }


    public void DestroyMe()
    {
        this.gameObject.Recycle();
    }

    void LateUpdate()
    {

    }
}
