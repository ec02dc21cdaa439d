/*
 * Picks behaviour by the saved current level, default 1: levels 2, 5 to 8 and 11 to 15 show the
 * gun meshes at once, while level 1 runs an intro on Invoke timers. Run starts at 2.2 s, the
 * parent snaps to y 0.33 at 5.2 s, and at 9.2 s the meshes show, the third-person player and
 * chopper camera hide and the spline move starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chopperScript : MonoBehaviour {
	
	public GameObject chopper, chopperCamera;
	public Camera fpcCamera;
	public GameObject fpc_Player, tpc_Player, tpc_Parent;				//fpc_Player = first person controller ...tpc_Player = third person controller
	public Camera gunView;
	public GameObject[] gunMesh;
	int level;
	SWS.splineMove			sM;


	void Awake()
	{
		sM 						 = GetComponent<SWS.splineMove>();
	}
	void Start()
	{
		level					 = PlayerPrefs.GetInt (GameConstants.currentLevel, 1);

		if (level == 1) {
			Invoke ("startRunning", 2.2f);
		} else if(level == 2 || level == 5 || 
			level == 6 || level == 7
			|| level == 8 || level == 11 
			|| level == 12 || level == 13
			|| level == 14 || level == 15 ){
			activateMeshes();
		}
	}

	void Update()
	{
		
	}

	void startRunning()
	{
		tpc_Player.GetComponent<Animation> ().Play ("Run");
		// Invoke finds methods by name string, so renaming these methods stops them running
		// without any compile error.
		Invoke ("AdjustParent" , 3.0f);
		Invoke ("startMovingPlane", 7.0f);
	}

	void AdjustParent()
	{
		tpc_Parent.transform.position = new Vector3 (tpc_Parent.transform.position.x, 0.33f, tpc_Parent.transform.position.z);
	}

	void disableSmoothFollow()
	{
		chopperCamera.SendMessage ("disableSmoothFollow");
	}

	void startMovingPlane()
	{
		activateMeshes ();
		tpc_Player.SetActive (false);
		sM.StartMove ();
		chopperCamera.SetActive (false);
	}

	void activateMeshes(){
		// gunMesh needs at least 10 entries: 0 to 6 carry a MeshRenderer and 7 to 9 a
		// SkinnedMeshRenderer.
		for (int i = 0; i < 7; i++) {
			gunMesh [i].GetComponent<MeshRenderer> ().enabled = true;
		}

		for(int i = 7; i < 10; i++){
			gunMesh [i].GetComponent<SkinnedMeshRenderer> ().enabled = true;
		}
	}
}
