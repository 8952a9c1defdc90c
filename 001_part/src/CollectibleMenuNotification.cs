/*
 * Shows the collectibles menu. OnAppear registers the menu with BackAndroidButtCtrl (status 1),
 * builds a grid of collectible buttons under scrollGroup and slides the render-texture object to y
 * 0. OnDisappear slides that object to y 10, and the AfterDisappear callback then deletes the
 * buttons and deactivates the menu and shop camera. The static instance set in Awake lets
 * CollectibleRenderTexture forward those tween callbacks here.
 */
using UnityEngine;
using System.Collections;

public class CollectibleMenuNotification:VALVIVEXMenu {

    public static CollectibleMenuNotification instance;

    public UI_window window;
    protected GameObject buttonTemp;

    public GameObject renderTexture;
    public GameObject shopCam;
    public GameObject scrollGroup;

    public Scroll scroll;

    public BGMultiply bgMultiply;

    public virtual void Awake(){
        instance=this;
        renderTexture.SetActiveRecursively(false);
    }

    public override void  OnAppear (){
        BackAndroidButtCtrl.collectibleMenuNotification=this;
        BackAndroidButtCtrl.status=1;

        // Scrolling stays off while the layout is reset and the buttons are rebuilt, and is turned
        // back on at the end.
        scroll.Enable(false);

        Vector3 position = this.gameObject.transform.position;
        position.y = 10;
        this.gameObject.transform.position = position;
        scrollGroup.transform.position=new Vector3(0,0,0);

        MakeButton();

        window.gameObject.SetActiveRecursively(true);
        window.SetText("COLLECTIBLES");
        window.SetMenu(this);
        window.OnAppear();
        this.gameObject.SetActiveRecursively(true);
        shopCam.active = true;

        isAppear = true;
        renderTexture.SetActiveRecursively (true);

        iTween.MoveTo(this.renderTexture.gameObject,new Hashtable{{"y",0},{"time",0.5f},{"easetype","EaseOutBack"},{"oncomplete","AfterAppear"}});
        scroll.Enable(true);
    }

    public virtual void AfterAppear(){
    }

    public override void OnDisappear(){
        base.OnDisappear();
        BackAndroidButtCtrl.status=0;
        scroll.Enable(false);
        window.OnDisappear();
        iTween.MoveTo(this.renderTexture.gameObject,new Hashtable{{"y",10},{"time",0.5f},{"easetype","EaseInBack"},{"oncomplete","AfterDisappear"}});
        bgMultiply.FadeOut();
    }

    public virtual void AfterDisappear(){
        DeleteButton();
        this.gameObject.SetActiveRecursively(false);
        shopCam.active = false;
    }

    public virtual void OnDisable(){}


    public virtual void MakeButton(){
        // Clearing first means repeated OnAppear calls replace the grid instead of stacking a
        // second one.
        DeleteButton();

        buttonTemp = new GameObject("Temp");
        buttonTemp.transform.parent = scrollGroup.transform;

        var count =0;
        // Builds 15 rows of 3. x is -1, 0 or 1, and y starts at 1.8 and drops by 1 per row. So
        // index 4 (j 1, i 1) sits at (0, 0.8), and the indices run from 0 to 44.
        for(var j=0; j<15; j++){
            for(var i=0; i<3; i++){
                GameObject buttonClone = (GameObject)Instantiate (Resources.Load("CollectButton"), new Vector3 ((-1+i*1), 1.8f -j*1, -10), Quaternion.identity);

                CollectibleButton collectButton=buttonClone.GetComponent<CollectibleButton>();
                collectButton.Init(count);
                count++;

                buttonClone.transform.parent = buttonTemp.transform;
            }
        }
    }

    public virtual void DeleteButton(){
        if(buttonTemp) GameObject.Destroy(buttonTemp);
        else Debug.LogWarning("there have no button to destroy.");
    }
}
