/*
 * Runs the start menu by raycasting mouse input through the assigned camera each frame. The hit
 * object's name decides whether to open map selection, pick an unlocked map and stop all further
 * input, or act on the quit popup. The popup slides between two anchors through one coroutine
 * handle, which is stopped before each restart. Every button release also restarts an 8-second
 * countdown that shows a full-screen ad unless another press comes first, and resuming the app
 * shows one as well.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ButtonSceneBegin : MonoBehaviour {
    /// <summary>
    /// Static, so it keeps its value across scene loads; when it is set, Start opens map selection
    /// at once.
    /// </summary>
    public static bool isBackFromGamePlay;
    [SerializeField]
    private GameObject pobUp;
    [SerializeField]
    private Transform posAppearPobUp, posEnablePobUp;
    [SerializeField]
    private AudioClip clipButton;
    [SerializeField]
    GameObject SelectMap;
    [SerializeField]
    private GameObject target;
    [SerializeField]
    private Camera cameraView;
    Coroutine corPobUpQuit;
    Coroutine corCheckShowFull;
    /// <summary>
    /// Reset to 0 on each release and raised on each press, so CheckTouchScreen shows the ad only
    /// if no press happened during the 8 seconds.
    /// </summary>
    int checkClickWhenPause;
    private void Start()
    {
        if (isBackFromGamePlay) {
            SelectMap.GetComponent<Animator>().SetBool("isSelectMap", true);            
        }
    }
    private void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
            ShowFullBanner ();
        }
    }
    /// <summary>
    /// Any exception from the ad call is swallowed, so a null or failing ad instance does not stop
    /// Update or the pause handler.
    /// </summary>
    void ShowFullBanner(){
        try{
            AdMobClass.instan.ShowFullBanner ();
        }catch{
        }
    }
    IEnumerator CheckTouchScreen(){
        yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (8));
        if (checkClickWhenPause < 1) {
            ShowFullBanner ();
        }
    }
    bool isLoadScene;
    RaycastHit hit;
    Vector3 posMouseOld;
    bool isChoseMap;
    private void Update()
    {
        if (isLoadScene)
            return;

		if(Input.GetMouseButtonDown (0)){
			checkClickWhenPause++;
			Ray r = cameraView.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (r, out hit)) {
				string objNameSendRay = hit.collider.gameObject.name;
				// Presses on these named objects end Update for this frame, so neither the Escape
				// handling nor the map and popup handling below sees them.
				if (objNameSendRay == "ClickIcon" || objNameSendRay == "OffThisPobup" || objNameSendRay == "DownloadDefense2" || objNameSendRay == "TakeScreenShot" || objNameSendRay == "Leaderboard") {
					return;
				}
			}
		}
		if(Input.GetMouseButtonUp (0)){
			if (corCheckShowFull != null) {
				StopCoroutine (corCheckShowFull);
			}
			checkClickWhenPause = 0;
			corCheckShowFull = StartCoroutine (CheckTouchScreen ());
		}
        // Escape is accepted once a press and once per 0.3 s. It toggles the popup between its two
        // positions, and hiding the menu clears any pending map tap.
        if (Time.time > timeNextEscape && Input.GetKeyDown(KeyCode.Escape))
        {
            timeNextEscape = Time.time + 0.3f;
            if(corPobUpQuit != null)
            {
                StopCoroutine(corPobUpQuit);
            }
            // Unity's Vector3 equality is approximate, so this holds once the popup has settled at
            // the enabled anchor. While it is still moving, Escape sends it toward that anchor
            // again.
            if(pobUp.transform.position == posEnablePobUp.position)
            {
                corPobUpQuit = StartCoroutine(PobQuitGame(posAppearPobUp));
                isChoseMap = false;
            }
            else
            {
                corPobUpQuit = StartCoroutine(PobQuitGame(posEnablePobUp));
            }
        }
        Ray ray = cameraView.ScreenPointToRay (Input.mousePosition);
        if (Physics.Raycast (ray, out hit))
        {
            Vector3 pos = cameraView.ScreenToWorldPoint(Input.mousePosition);
            GameObject objChil = hit.collider.gameObject;
            
            // With the popup at the enabled anchor, clicks drive map selection. At any other
            // position they go to the popup's buttons in the else branch.
            if (pobUp.transform.position == posEnablePobUp.position)
            {
                if (Input.GetMouseButtonDown (0)) {
                    string objName = objChil.name;
                    if (objName == "ButtonPlay") {
                        objChil.GetComponent <BoxCollider> ().enabled = false;
                        PlaySoundSingle (clipButton);
                        SelectMap.GetComponent <Animator> ().SetBool ("isSelectMap", true);
                    } else {
                        isChoseMap = true;
                        posMouseOld = pos;
                    }
                }
                //Touch to move
                if (SetAnimationNextScene.instan.isSelectMap && Input.GetMouseButtonUp (0) && isChoseMap && Mathf.Abs (posMouseOld.x - pos.x) < 0.1f && Mathf.Abs (posMouseOld.y - pos.y) < 0.1f) {
                    if(objChil.name != "Defense99"){
                        isChoseMap = false;
                        int index = 1;
                        // A name that is not a number leaves index at 0, because TryParse writes 0
                        // on failure, and the range check below rejects it.
                        int.TryParse (objChil.name, out index);
                        // Only maps from 1 up to the unlocked MapMax (default 1) can be chosen, and
                        // only while map selection is open.
                        if (index >= 1 && index <= PlayerPrefs.GetInt ("MapMax", 1) && SelectMap.GetComponent <Animator> ().GetBool ("isSelectMap")) {
                            PlaySoundSingle (clipButton);
                            target.transform.position = objChil.transform.position;
                            target.GetComponent <Animator> ().SetBool ("isClicktarget", true);
                            SelectMap.GetComponent <Animator> ().SetBool ("isClose", true);
                            isLoadScene = true;
                            PlayerPrefs.SetInt ("Map", index);
                        }
                    }else{
                        Application.OpenURL ("https://play.google.com/store/apps/details?id=com.DrabeVia.Jump.Jumping.Go");
                    }
                }
            }
            else if(Input.GetMouseButtonDown (0))
            {
                string objName = objChil.name;
                if (objName == "Yes")
                {
                    Application.Quit();
                }
                else if(objName == "Moregame"){
                    Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
                }
                else
                {
                    if (corPobUpQuit != null)
                    {
                        StopCoroutine(corPobUpQuit);
                    }
                    corPobUpQuit = StartCoroutine(PobQuitGame(posEnablePobUp));
                }
            }
        }
    }
    IEnumerator PobQuitGame(Transform tPos)
    {
        while (pobUp.transform.position != tPos.position)
        {
            // Each frame covers 68% of the remaining distance. For example, 10 units away leaves
            // 3.2, then about 1.02, until the approximate inequality turns false and the loop
            // ends.
            Vector3 pos = Vector3.Lerp(pobUp.transform.position, tPos.position, 0.68f);
            pobUp.transform.position = pos;
            yield return null;
        }
    }
    float timeNextEscape;
    private void PlaySoundSingle(AudioClip clip)
    {
        SoundSceneBegin.instan.PlaySingle(clip);
    }
}
