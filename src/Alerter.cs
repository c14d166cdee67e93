/*
 * Shows a timed marker attached to the main camera. Start parks it off-view and finds its Bipper,
 * renderer and pool; each physics step counts StaysOn down and applies Pos, BippingSpeed and
 * Sprite, then Disable returns it to the pool.
 */
using UnityEngine;

public class Alerter : MonoBehaviour {

    public Vector3 Pos;
    public Sprite Sprite;
    public float BippingSpeed;
    public float StaysOn;

    private Bipper Bipper;
    private SpriteRenderer SpriteRenderer;
    private PoolManager PoolManager;
    private bool DoSet = false;

	// Use this for initialization
	void Start () {
        transform.parent = Camera.main.transform;
        Bipper = transform.GetComponent<Bipper>();
        SpriteRenderer = transform.GetComponent<SpriteRenderer>();
        PoolManager = GameObject.Find("PoolManager").GetComponent<PoolManager>();
        DoSet = true;
        transform.localPosition = new Vector3(0, 100, 0);


        
	}
	
	void FixedUpdate () {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
        StaysOn -= Time.deltaTime;
        if (StaysOn < 0f)
        {
            Disable();
        }
        else if (DoSet)
        { 
		    // Reapplied every step, so values set after Start still take effect.
		    transform.localPosition = Pos;
            Bipper.Tempo = BippingSpeed;
            if (Sprite != null)
                SpriteRenderer.sprite = Sprite;
        }
	}

    public void Disable()
    {
        transform.localPosition = new Vector3(0, 100, 0);
        DoSet = true;
        PoolManager.Despawn(gameObject);
    }
}
