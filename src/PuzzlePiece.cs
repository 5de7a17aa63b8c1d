using UnityEngine;

//a single puzzle piece
[ExecuteInEditMode]
public class PuzzlePiece : MonoBehaviour
{
	//reference to puzzlemanager
	private PuzzleManager puzzleManager;
	
	[HideInInspector]
	public Collider colliderObj;
	
	//whole puzzle will be dependent on relative spacing between pieces
	public Vector3 completePos;
	
	public PuzzlePiece [] connectToPieces;
	
	//when dragging a piece, it should move when other connected pieces are moved too
	[HideInInspector]
	public float[] connectDistances;
	
	[HideInInspector]
	public bool[] existingConnections;
	
	[HideInInspector]
	public Vector3[] connectOffsets;
	
	//if not null, part of another piece
	private PuzzlePiece parentPiece;
	
	private bool isInputDownOn =  false;
	
	private Vector3 inputOffset;
	
	//position shift while touching
	private float selectDepthMove = -0.1f;
	
	private bool isPaused = false;
	
	public bool setCompletePos = false;

	private void Awake()
	{
		colliderObj = GetComponent(typeof(Collider)) as Collider;
		// Connection flags are sized from connectToPieces at Awake, parallel to the offset arrays
		// built later.
		existingConnections = new bool[connectToPieces.Length];
	}
	
	private void OnNewSceneLoaded(){
		puzzleManager = (PuzzleManager) FindObjectOfType(typeof(PuzzleManager));
		calculateOffets();
	}
	
	//calculate the distances to other pieces so they can be moved in relation to the distances
	private void calculateOffets(){
		connectDistances = new float[connectToPieces.Length];
		connectOffsets = new Vector3[connectToPieces.Length];
		
		for (int i = 0; i < connectToPieces.Length; i++){
			connectDistances[i] = Vector3.Distance(completePos, connectToPieces[i].completePos);
			// The offset is where the neighbour should sit relative to this piece when the puzzle
			// is solved.
			connectOffsets[i] = connectToPieces[i].completePos - completePos;
		}
	}
	
	private void OnScenePause(bool state){
		isPaused = state;
	}
	
	//in editor mode, update some variables
	private void checkEditorUpdate(){
		// In the editor, setting this flag records the current position as the solved position.
		if (setCompletePos){
			completePos = transform.position;
		}
	}
	
	// Update is called once per frame
	private void Update ()
	{
		//move parent with mouse
		if (!isPaused && isInputDownOn){
			updatePosition();
		}
		
		//update some values when not in playmode
		if (!Application.isPlaying){
			checkEditorUpdate();
		}
	}
	
	//drag pieces on mouse input
	private void updatePosition(){
		PuzzlePiece parent = getParentPiece();
		
		//move to this position
		Vector3 moveTo = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		//set proper depth, since position is without depth change
		moveTo = new Vector3(moveTo.x, moveTo.y, parent.transform.position.z);
		
		//fix offsets not to yank them around
		Vector3 newMousePos = moveTo + inputOffset;
		
		//constrain positions inside ressonable field
		float smallestX = 10000.0f;
		float biggestX = -10000.0f;
		float smallestY = 10000.0f;
		float biggestY = -10000.0f;
		
		//get bounds of each piece, combine to get the full puzzle bounds
		PuzzlePiece[] allPieces = parent.GetComponentsInChildren<PuzzlePiece>();

		// The loop runs one past the children to include the parent as well.
		for (int i = 0; i <= allPieces.Length; i++) {
			PuzzlePiece pp = null;
			if (i == allPieces.Length) {
				pp = parent;
			}else{
				pp = allPieces[i];
			}
			
			// Collider bounds are both compared and stored.
			if (pp.colliderObj.bounds.min.x < smallestX){
				smallestX = pp.colliderObj.bounds.min.x;
			}
			
			if (pp.colliderObj.bounds.max.x > biggestX){
				biggestX = pp.colliderObj.bounds.max.x;
			}
			
			if (pp.colliderObj.bounds.min.y < smallestY){
				smallestY = pp.colliderObj.bounds.min.y;
			}
			
			if (pp.colliderObj.bounds.max.y > biggestY){
				biggestY = pp.colliderObj.bounds.max.y;
			}
		}
		
		// The clamp range shifts the parent by how far the combined group bounds may move before
		// leaving the field.
		float minXPos = parent.transform.position.x + (puzzleManager.fieldMin.x - smallestX);
		float maxXPos = parent.transform.position.x + (puzzleManager.fieldMax.x - biggestX);
		
		float minYPos = parent.transform.position.y + (puzzleManager.fieldMin.y - smallestY);
		float maxYPos = parent.transform.position.y + (puzzleManager.fieldMax.y - biggestY);
		
		parent.transform.position = new Vector3(Mathf.Clamp(newMousePos.x, minXPos, maxXPos), 
			Mathf.Clamp(newMousePos.y, minYPos, maxYPos), newMousePos.z);
	
	}
	
	private void OnInputDownReceived(bool didHit){
		if (!didHit){
			return;
		}
		isInputDownOn = true;

		//highlight parent piece and other pieces on the same parent
		PuzzlePiece parent = getParentPiece();

		// The group moves toward the camera while held so it draws above other pieces; release
		// moves it back by the same amount.
		parent.transform.position = new Vector3(parent.transform.position.x, parent.transform.position.y, parent.transform.position.z + selectDepthMove);

		//get position of mouseclick
		Vector3 moveTo = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		//set proper depth, since position is without depth change
		moveTo = new Vector3(moveTo.x, moveTo.y, parent.transform.position.z);

		//fix offsets not to yank them around
		inputOffset = parent.transform.position - moveTo;
	}

	private void OnInputUpReceived(bool didHit){
		// Only the held piece moves its group back.
		if (!isInputDownOn){
			return;
		}
		isInputDownOn = false;

		PuzzlePiece parent = getParentPiece();
		parent.transform.position = new Vector3(parent.transform.position.x, parent.transform.position.y, parent.transform.position.z - selectDepthMove);

		//check if any pieces are close to each other
		puzzleManager.checkConnections();
	}

	//get the parent piece
	public PuzzlePiece getParentPiece(){
		// A piece without a parent is its own group root.
		if (parentPiece == null){
			return this;
		}
		return parentPiece;
	}

	//set a new parent piece for this piece
	public void setParentPiece(PuzzlePiece newParent){
		parentPiece = newParent;
	}
}
