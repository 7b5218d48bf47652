/*
 * Turns a drag across numbered vertices into an ordered list of vertex numbers, draws that list as
 * a line, and hands a copy to the level for checking. A drag begins in startShapeDraw and grows
 * through onVertexTouch. It ends when Update sees the mouse released and calls onReleaseTouch,
 * which then calls reportVertex. While dragging, drawLines rebuilds the line every frame with an
 * extra end point at the cursor. vertexList, currentVertexSel and isDragging are shared by all
 * these steps and cleared by resetShape. For 1.5 seconds after activateGestireSim, a scripted
 * gesture replaces input handling.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class VertexConnector : MonoBehaviour {

	public static VertexConnector Ins;
	public List<RectTransform> posList;
	/// <summary>
	/// Vertex numbers in drawing order, 1-based: number n maps to posList[n - 1] and flamesList[n -
	/// 1]. A number may appear more than once, but never twice in a row through onVertexTouch.
	/// </summary>
	public List<int> vertexList;
	private Vector2 mousePosition;
	public bool isDragging;
	Vector2[] pointArr;
	Vector3[] pointArr_V3;
	public LineRenderer LINE_R;

	[Header("Vertex Flames")]
	public List<GameObject> flamesList;

	[Header("Buttons")]
	public List<RectTransform> buttonsList;

	[Header("SS Dots")]
	public GameObject ssDotA;
	public GameObject ssDotB;

	[Header("Spell Dots")]
	public List<GameObject> spellDotList;

	[Header("Button vertex sizes")]
	public int sizeSmaller;
	public int sizeSmall;
	public int sizeBig;

	/// <summary>
	/// Last vertex added, which onVertexTouch skips if touched again; it is set to 0 when a drag
	/// ends so that any vertex then counts as new.
	/// </summary>
	int currentVertexSel = 1;
	Camera mainCam;

	bool isSimulatingGes = false;

	[Header("Vertex for simulation")]
	public Vertex mVertexSim;

	void Awake () {
		Ins = this;
		vertexList = new List<int> ();
	}

	// Use this for initialization
	void Start () {
		int[] def_mGroup = new int[5];

		GroupResize (15,ref def_mGroup);

		setButtonsSize (sizeBig);

		mainCam = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {

		// While the simulation runs, mouse release is ignored and the scripted gesture is redrawn
		// and reported on every frame.
		if (isSimulatingGes == true) {		
			simulateGesture ();
		} else {
			if (pointArr_V3 != null) {
				drawLines ();
			}

			// A release only ends a drag that is under way, and only while the game is in play.
			if (Input.GetMouseButtonUp (0)) {
				if (isDragging == false) {
					return;
				}
				if (Game.isIngame () == false) {
					return;
				}
				onReleaseTouch ();
			}
		}
	
	}

	public void reset(){
		resetShape ();
		LINE_R.numPositions = 0;
		pointArr_V3 = null;
		isDragging = false;
		setButtonsSize (sizeBig);
		resetShape ();
	}

	public void GroupResize(int Size, ref int[] Group) {
		int[] newGroup = new int[Size];
		for (int i = 0; i < Mathf.Min(Size, Group.Length); i++) {
			newGroup[i] = Group[i];
		}
		Group = newGroup;
	}

	public void drawLines(){
		if (isSimulatingGes == true) {
			return;
		}
		// While dragging, one extra slot is kept for the cursor, so vertices {2, 5} give three
		// points: posList[1], posList[4], then the mouse position.
		if (isDragging == true) {
			pointArr_V3 = new Vector3[vertexList.Count + 1];	
		} else {
			pointArr_V3 = new Vector3[vertexList.Count];	
		}
		pointArr = new Vector2[vertexList.Count];

		for (int i = 0; i < vertexList.Count; i++) {
			pointArr [i].x = posList [vertexList [i] - 1].localPosition.x;
			pointArr [i].y = posList [vertexList[i] - 1].localPosition.y;

			pointArr_V3 [i].x = posList [vertexList [i] - 1].transform.position.x;
			pointArr_V3 [i].y = posList [vertexList[i] - 1].transform.position.y;
			pointArr_V3 [i].z = -5;

			if (isDragging == true) {
				
				// The cursor point is rewritten into the last slot on each pass; with an empty
				// vertexList the loop never runs and that slot stays at the origin.
				Vector3 mP = mainCam.ScreenToWorldPoint (Input.mousePosition);

				mP.z = -5;

				pointArr_V3 [pointArr_V3.Length-1] = mP;
			}

		}

		LINE_R.material = LevelManager.Ins.CurrentHero.mHeroElements.lineMat;
		LINE_R.numPositions = pointArr_V3.Length;
		LINE_R.SetPositions (pointArr_V3);
	}

	public void startShapeDraw(int _pos){

		if (isDragging == true) {
			return;
		}

		// Buttons shrink while drawing, and shrink to the smaller size from base 7 (Game.BASE_7) on.
		if (Game.c_Base < Game.BASE_7) {
			setButtonsSize (sizeSmall);
		} else {
			setButtonsSize (sizeSmaller);
		}

		isDragging = true;
		currentVertexSel = _pos;
		vertexList.Add (_pos);
		flamesList [_pos - 1].SetActive (true);
		flamesList [_pos - 1].GetComponent<Animator> ().Play (Game.getHeroId ());
		SoundFX.Ins.Play (SoundFX.Ins.flame);

		// Sized one past the vertex count to hold the cursor point until drawLines next rebuilds
		// it.
		pointArr_V3 = new Vector3[vertexList.Count + 1];
	}

	public void onVertexTouch(int _pos){

		// Skipping the vertex just added stops repeated touches of the same vertex from adding it
		// twice in a row.
		if (currentVertexSel == _pos) {
			return;
		}

		isDragging = true;
		currentVertexSel = _pos;
		vertexList.Add (_pos);
		flamesList [_pos - 1].SetActive (true);
		flamesList [_pos - 1].GetComponent<Animator> ().Play (Game.getHeroId ());
		SoundFX.Ins.Play (SoundFX.Ins.flame);
	}

	public void onReleaseTouch(){
		if (isDragging == true) {
			isDragging = false;
			currentVertexSel = 0;

			// vertexList is left intact here so the report sees the whole shape; resetShape is
			// what clears it.
			reportVertex ();
			setButtonsSize (sizeBig);
		}


	}

	public void resetShape(){
	
		if (LevelManager.Ins.isDecreasingSS == false) {
			ssDotA.SetActive (false);
			ssDotB.SetActive (false);
		}

		turnOffSpellDots ();

		vertexList.Clear ();
		isDragging = false;
		currentVertexSel = 0;

		for (int i = 0; i < posList.Count; i++) {
			posList [i].GetComponent<Vertex> ().setSelected (false);
			posList [i].GetComponent<Vertex> ().cancelEnterEvent ();
			flamesList [i].SetActive (false);

		

		}

	}



	public void reportVertex(){

		// Copies into a fresh array so the level receives a snapshot that a later vertexList.Clear
		// does not change.
		int [] savedVertexList = new int[vertexList.Count];

		for (int i = 0; i < vertexList.Count; i++) {
			savedVertexList [i] = vertexList [i];
		}

		LevelManager.Ins.checkShape (savedVertexList);
	}






















	public void setButtonsSize(int _size){
		for (int i = 0; i < buttonsList.Count; i++) {
			buttonsList [i].sizeDelta = new Vector2 (_size,_size);
		}
	}

	public void setSSDots(int[] _points){
		ssDotA.SetActive (true);
		ssDotA.GetComponent<Animator> ().Play ("RedSSDot");

		ssDotB.SetActive (true);
		ssDotB.GetComponent<Animator> ().Play ("RedSSDot");

		// Only the first two entries of _points are used, read as 1-based vertex numbers in the
		// layout for the current base, so at least two entries are needed.
		Vector3 posA = BaseManager.Ins.vertexPosList[Game.c_Base-1].getPosition(_points[0]-1);
		posA.z = -7;

		Vector3 posB = BaseManager.Ins.vertexPosList[Game.c_Base-1].getPosition(_points[1]-1);
		posB.z = -7;

		ssDotA.transform.position = posA;
		ssDotB.transform.position = posB;
	}

	public void turnOffSSDots(){
		ssDotA.SetActive (false);
		ssDotB.SetActive (false);
	}

	public void setSpellDots(int[] _points){
		// Entries are 1-based, so a value of 3 lights spellDotList[2].
		for (int i = 0; i < _points.Length; i++) {
			spellDotList [_points [i]-1].SetActive (true);
		}
	}

	public void turnOffSpellDots(){
	
		for (int i = 0; i < spellDotList.Count; i++) {
			spellDotList [i].SetActive (false);
		}

	}


	public void activateGestireSim(){
		isSimulatingGes = true;
		// After 1.5 seconds the scripted gesture stops and Update resumes normal input handling.
		Invoke ("deactivateGestireSim", 1.5f);
	}

	public void deactivateGestireSim(){
		isSimulatingGes = false;
	}



	public void simulateGesture(){
		Debug_M.Log ("simulateGesture");

		isDragging = true;

		mVertexSim.isValidTest ();

		TutorialManager.Ins.checkTutoEnd ();

		setButtonsSize (sizeSmall);
		pointArr_V3 = new Vector3[3];	



		pointArr_V3 [0].x = 100.02f;
		pointArr_V3 [0].y = 111.71f;
		pointArr_V3 [0].z = 10;

		pointArr_V3 [1].x = 103.51f;
		pointArr_V3 [1].y = 113.15f;
		pointArr_V3 [1].z = 10;

		pointArr_V3 [2].x = 100.16f;
		pointArr_V3 [2].y = 114.41f;
		pointArr_V3 [2].z = 10;

		pointArr = new Vector2[3];

		LINE_R.material = LevelManager.Ins.CurrentHero.mHeroElements.lineMat;
		LINE_R.numPositions = 3;
		LINE_R.SetPositions (pointArr_V3);

		isDragging = false;
		currentVertexSel = 0;

		// Reports whatever vertexList already holds, since this method adds no vertices itself.
		reportVertex ();
		setButtonsSize (sizeBig);
	}

}
