/*
 * Drives a popup panel for a tower: upgrade and sell buttons act on the tower in currentGobj, and
 * a close button only moves the panel away. Click handlers are attached in OnEnable and detached
 * in OnDisable. SetInformation fills in the icon and both prices, and the other public methods dim
 * or restore the upgrade button and switch its collider.
 */
using UnityEngine;

public class update : MonoBehaviour {
    public tk2dUIItem close;
    public tk2dUIItem sell;
    public tk2dUIItem buttonupdate;
    public GameObject updateColor;
    public GameObject currentGobj;
    public tk2dSprite sprite;
    public tk2dTextMesh textMeshUpdate, textMeshSell;
    public GameObject systemMax;
	
	void Start () {

	}
	
	void Update () {
	
	}

    void OnEnable()
    {
        // Pairing these with the removals in OnDisable stops handlers from stacking when the panel
        // is enabled again.
        buttonupdate.OnClick += Onclickupdate;
        sell.OnClick += Onclicksell;
        close.OnClick += Onclickclose;
        
    }

    void OnDisable()
    {
        buttonupdate.OnClick -= Onclickupdate;
        sell.OnClick -= Onclicksell;
        close.OnClick -= Onclickclose;
    }

    void Onclickupdate()
    {
        // currentGobj must hold a tower component before this click, or the call below fails.
        gameObject.transform.position = new Vector3(0, 5, 0);
        currentGobj.GetComponent<tower>().update_level();
    }

    void Onclicksell()
    {
        gameObject.transform.position = new Vector3(0, 5, 0); 
        currentGobj.GetComponent<tower>().Sell();
    }

    void Onclickclose()
    {
        gameObject.transform.position = new Vector3(0, 5, 0); 
    }

    public void minUpdate()
    {
        updateColor.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
    }

    public void maxUpdate()
    {
        // Alpha 0.3 greys the button, and turning off its collider stops it taking clicks.
        updateColor.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.3f);
        updateColor.GetComponent<Collider>().enabled = false;
    }

    public void systemShow()
    {
        systemMax.SetActive(true);
        updateColor.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.3f);
        updateColor.GetComponent<Collider>().enabled = false;
    }

    public void system()
    {
        // Undoes systemShow by hiding systemMax and restoring clicks and full opacity.
        systemMax.SetActive(false);
        updateColor.GetComponent<Collider>().enabled = true;
        updateColor.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
    }

    public void SetInformation(string icon, int price_upgrade, int price_sell)
    {
        sprite.SetSprite(icon);
        textMeshUpdate.text = price_upgrade.ToString();
        textMeshSell.text = price_sell.ToString();
        // Both texts are set before Commit so each mesh rebuilds with its new value.
        textMeshUpdate.Commit();
        textMeshSell.Commit();
    }
}
