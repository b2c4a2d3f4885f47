/*
 * Keeps two team scores and draws them as numerals either side of screen centre. Once a team
 * reaches scoreToWin, it sends endGame to this object and its ancestors. PauseMenu calls showScore
 * on each running GUI pass.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	
public int scoreToWin = 5;
public GUISkin guiSkin;

private int team1Score = 0;
private int team2Score = 0;

public void showScore() {
	GUI.skin = guiSkin;
	
	int scoreboardWidth = 30;
	int rectSize = 50;
	
	//team1Score
	GUI.Label(new Rect((Screen.width - rectSize) / 2 - scoreboardWidth, (Screen.height - rectSize) / 2, rectSize, rectSize), romanize(team1Score));
	//team2Score
	GUI.Label(new Rect((Screen.width - rectSize) / 2 + scoreboardWidth, (Screen.height - rectSize) / 2, rectSize, rectSize), romanize(team2Score));  
	
	if (team1Score >= scoreToWin) SendMessageUpwards("endGame", "Player 1 Wins!");
	if (team2Score >= scoreToWin) SendMessageUpwards("endGame", "Player 2 Wins!");
}

public void addPoints(string teamColor, int points){
// Any other team string is ignored.
if(teamColor == "Team1") team1Score += points;
if(teamColor == "Team2") team2Score += points;
}

public string romanize(int score) {
	switch (score) {
		case 0:
			return "-";
		case 1:
			return "I";
		case 2:
			return "II";
		case 3:
			return "III";
		case 4:
			return "IV";
		case 5:
			return "V";
	}
	// Only scores 0 to 5 have text; any other score gives null.
	return null;
}
}
