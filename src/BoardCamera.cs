/*
 * Lets the player pan and zoom an orthographic camera with two-finger gestures. It pans by
 * two-finger swipe and zooms by pinch, and a double tap animates the zoom and position with
 * DOTween. EasyTouch handlers are added in OnEnable and removed in OnDisable. Pinch zoom may go
 * 0.2 past the zoom limits, and Update eases the size back within them once no finger touches the
 * screen.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;
using DG.Tweening;
public class BoardCamera : MonoBehaviour
{
    public Camera selectedCamera;
    public int DownBound=130;
    public int LeftBound=-60;
    public int RightBound=120;
    public int UpBound=-194;
    public float ZoomMax=2f;
    public float ZoomMin=1f;
    public bool UseEasyTouch=true; 
    /// <summary>
    /// Set in Awake, so it refers to the last instance awakened.
    /// </summary>
    public static BoardCamera instance;
    public bool AnimationPosition;
    public Vector3 OriginalPos;
    public void Awake(){
        instance=this;
    }
    void OnEnable(){
        if(UseEasyTouch){
            EasyTouch.On_PinchIn += ZoomIn;
            EasyTouch.On_PinchOut += ZoomOut;
            EasyTouch.On_Swipe2Fingers += Swipe;
            EasyTouch.On_DoubleTap += AcabaZoom;
            // Clears the flag Update uses to avoid restarting its recentering tween.
            AnimationPosition=false;
        }
    }
    public void OnDisable(){
        if(UseEasyTouch){
            EasyTouch.On_PinchIn -= ZoomIn;
            EasyTouch.On_PinchOut -= ZoomOut;
            EasyTouch.On_Swipe2Fingers -= Swipe;
            EasyTouch.On_DoubleTap -= AcabaZoom;
        }
    }
    void Swipe(Gesture gesture){
        // Each swipe event moves a fixed 5 units against the swipe direction, whatever its length,
        // and keeps z at -10.
        selectedCamera.transform.position=new Vector3(selectedCamera.transform.position.x - gesture.swipeVector.normalized.x*5,selectedCamera.transform.position.y-gesture.swipeVector.normalized.y*5,-10);
        // UpBound is the lower y limit and DownBound the upper, so with the defaults y stays
        // within -194 to 130.
        if(selectedCamera.transform.position.y<UpBound){
            selectedCamera.transform.position=new Vector3(selectedCamera.transform.position.x,UpBound,-10);
        }
        if(selectedCamera.transform.position.y>DownBound){
            selectedCamera.transform.position=new Vector3(selectedCamera.transform.position.x,DownBound,-10);
        }
        if(selectedCamera.transform.position.x<LeftBound){
            selectedCamera.transform.position=new Vector3(LeftBound,selectedCamera.transform.position.y,-10);
        }
        if(selectedCamera.transform.position.x>RightBound){
            selectedCamera.transform.position=new Vector3(RightBound,selectedCamera.transform.position.y,-10);
        }
    }
    void ZoomOut(Gesture gesture){
        selectedCamera.orthographicSize+=gesture.deltaPinch/5;
        // Allows 0.2 of overshoot past ZoomMax, which Update removes after release.
        if(selectedCamera.orthographicSize>ZoomMax+.2f){
            selectedCamera.orthographicSize=ZoomMax+.2f;
        }
    }
    void ZoomIn(Gesture gesture){
        // A deltaPinch of 2.5 shrinks the size by 0.5.
        selectedCamera.orthographicSize-=gesture.deltaPinch/5;
        if(selectedCamera.orthographicSize<ZoomMin-.2f){
            selectedCamera.orthographicSize=ZoomMin-.2f;
        }
    }
    /// <summary>
    /// Defaults to null so it can be called without a gesture.
    /// </summary>
    public void AcabaZoom(Gesture gesture=null){
            DOTween.To(()=>selectedCamera.orthographicSize, x=>selectedCamera.orthographicSize = x, 384, 0.5f);
            selectedCamera.transform.DOMove(Vector3.zero,0.5f).SetEase(Ease.InOutSine);    
    }
    void Update(){
        // The flag keeps a new 2-second tween from starting every frame until OnComplete clears
        // it.
        if(selectedCamera.orthographicSize<=1.1f && !AnimationPosition &&selectedCamera.transform.localPosition != Vector3.zero){
            AnimationPosition=true;
            selectedCamera.transform.DOLocalMove(Vector3.zero,2).SetEase(Ease.InOutBack).OnComplete(()=>{AnimationPosition=false;});
        }
        // Outside the limits, the size moves back at one unit per second, and Clamp stops it at
        // the limit; from 2.2 with ZoomMax 2 this takes about 0.2 seconds.
        if(Input.touchCount==0){
            if(selectedCamera.orthographicSize>ZoomMax){
                selectedCamera.orthographicSize=Mathf.Clamp(selectedCamera.orthographicSize-Time.deltaTime,ZoomMin,ZoomMax);
            }
            if(selectedCamera.orthographicSize<ZoomMin){
                selectedCamera.orthographicSize=Mathf.Clamp(selectedCamera.orthographicSize+Time.deltaTime,ZoomMin,ZoomMax);
            }
        }

    }
}
