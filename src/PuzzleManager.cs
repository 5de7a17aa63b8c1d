using UnityEngine;

//handles complete puzzle logic
public class PuzzleManager : MonoBehaviour
{
	private OBLEVIOMainCtrl mainCtrl;
	private OBLEVIOProfileManager profileManager;
	
	public PuzzleGlow completeGlow;
	
	public Vector2 fieldMin;
	public Vector2 fieldMax;
	
	//distance to connect puzzle pieces at
	public float connectDistance;
	
	//index of puzzle level
	public int puzzleIndex;
	
	public PuzzlePiece[] puzzlePieces;
	public OBLEVIOAudioTransmitter bgAudioEffect;
	
	public AudioClip connectSFX;
	public AudioClip doneSFX;
	
	//reference to audioTransmitter that plays this scripts audio clips
	private OBLEVIOAudioTransmitter audioEffect;
	
	//whether the puzzle is completed
	private bool isPuzzleDone = false;
	
	public TutorialSpeech doneSpeech;
	public GameObject doneDialog;
	
	private void OnNewSceneLoaded(){
		audioEffect = (OBLEVIOAudioTransmitter) GetComponent(typeof(OBLEVIOAudioTransmitter));
		mainCtrl = Global.mainCtrl;
		profileManager = Global.profileManager;
		
		completeGlow.setAlphaZero();
		
		bgAudioEffect.Play();
	}
	
	//check for any possible connections of puzzle pieces
	public void checkConnections(){
		bool playSFX = false; // play a sfx if there has been a connection
		// Connections are tested in 2D only; a neighbour counts as in place when it lies within
		// connectDistance on both axes of where the offset says it belongs.
		for (int i = 0; i < puzzlePieces.Length; i++) {
			for (int j = 0; j < puzzlePieces[i].connectToPieces.Length; j++) {
				if (puzzlePieces[i].existingConnections[j] == false) {
					//check if connected
					float minX = puzzlePieces[i].transform.position.x + puzzlePieces[i].connectOffsets[j].x - connectDistance;
					float maxX = puzzlePieces[i].transform.position.x + puzzlePieces[i].connectOffsets[j].x + connectDistance;
					float minY = puzzlePieces[i].transform.position.y + puzzlePieces[i].connectOffsets[j].y - connectDistance;
					float maxY = puzzlePieces[i].transform.position.y + puzzlePieces[i].connectOffsets[j].y + connectDistance;
					float pieceX = puzzlePieces[i].connectToPieces[j].transform.position.x;
					float pieceY = puzzlePieces[i].connectToPieces[j].transform.position.y;

					if (pieceX >= minX && pieceX <= maxX && pieceY >= minY && pieceY <= maxY) {
						//play connection sfx
						playSFX = true;
						
						// The connection is marked on both pieces so the neighbour does not test
						// it again from its side.
						puzzlePieces[i].existingConnections[j] = true;
						
						//set connection on other piece
						PuzzlePiece[] connPieces = puzzlePieces[i].connectToPieces[j].connectToPieces;
						for (int k = 0; k < connPieces.Length; k++) {
							if (connPieces[k] == puzzlePieces[i]) {
								puzzlePieces[i].connectToPieces[j].existingConnections[k] = true;
							}
						}
					}
				}
				// Every existing connection is rejoined on each check, not only new ones; the snap
				// moves the neighbour's whole group into the exact offset position.
				if (puzzlePieces[i].existingConnections[j]) {
					//join pieces

					//get parent piece of current piece
					PuzzlePiece parentPiece = puzzlePieces[i].getParentPiece();

					//get connecting piece
					PuzzlePiece connectPiece = puzzlePieces[i].connectToPieces[j];

					Vector3 movePos = (puzzlePieces[i].transform.position + puzzlePieces[i].connectOffsets[j]) - connectPiece.transform.position;
					PuzzlePiece connectParent = connectPiece.getParentPiece();

					//move the game object of the connect piece to the actual position
					connectParent.transform.position += movePos;
					// Reparenting the neighbour's group under this group's parent makes them drag
					// as one.
					connectParent.transform.parent = parentPiece.transform;

					//set parent of all connected pieces
					PuzzlePiece[] connPieces = connectParent.GetComponentsInChildren<PuzzlePiece>();
					for (int k = 0; k < connPieces.Length; k++) {
						connPieces[k].setParentPiece(parentPiece);
					}
				}
			}
		}

		if (playSFX) {
			playConnectSFX();
		}

		//check if game is complete
		checkPuzzleComplete();
	}

	//check if puzzle is done
	private void checkPuzzleComplete(){
		// Guards against completing twice, since checks run on every release.
		if (isPuzzleDone){
			return;
		}

		//get parent piece
		PuzzlePiece parentPiece = puzzlePieces[0].getParentPiece();

		//get amount of pieces in parent piece
		PuzzlePiece[] parPieces = parentPiece.GetComponentsInChildren<PuzzlePiece>();
		int amountPieces = parPieces.Length;

		//if all pieces are in parent, then puzzle is complete
		if (amountPieces == puzzlePieces.Length){
			completePuzzle();
		}
	}
	
	private void completePuzzle(){
		isPuzzleDone = true;
		completeGlow.setActive(true);
		audioEffect.PlayClip(doneSFX, false);
		
		//show dialog
		Invoke("openSpeech", 1.5f);
	}
	
	private void openSpeech (){
		doneSpeech.transform.position = new Vector3(-13.0f, -7.5f, doneSpeech.transform.position.z);
		doneSpeech.playBounce();
	}
	
	private void playConnectSFX(){
		audioEffect.PlayClip(connectSFX, false);
	}
	
	private void OnBtnExit(){
		mainCtrl.openLevelMap();
	}

	private void OnInputUpReceived(bool didHit){
		Destroy(doneSpeech.gameObject);
		doneDialog.transform.position = new Vector3(0.0f, 0.0f, doneDialog.transform.position.z);
	}

	#region dialog functions
	
	//ok function on done dialog
	private void OnBtnOk(){
		//set that puzzle has been solved
		int activeProfile = profileManager.getActiveProfileIndex();
		bool[] arrayPuzzlesComplete = profileManager.getDataBool("puzzlesComplete", activeProfile);
		bool[] arrayPuzzlesReveal = profileManager.getDataBool("secretLevelsReveal", activeProfile);
		
		arrayPuzzlesComplete[puzzleIndex] = true;
		arrayPuzzlesReveal[puzzleIndex] = true;

		profileManager.setDataBool(activeProfile, "puzzlesComplete", arrayPuzzlesComplete);
		profileManager.setDataBool(activeProfile, "secretLevelsReveal", arrayPuzzlesReveal);
		profileManager.saveActiveProfile();

		Global.trophyManager.setMapSolveAchievement();

		// When the trophy room opens, the trophy manager is told to return to the level map when
		// it closes.
		if ( Global.trophyManager.checkOpenTrophyRoom() ){
			Global.trophyManager.openLevelMapOnClose = true;
			mainCtrl.openTrophies();
		}else{
			mainCtrl.openLevelMap();
		}
	}
	
	#endregion
}
