/*
 * Counts a displayed score up to a final value in steps of 5, playing a coin sound every fifth
 * step. The win path shows "Score: " first and waits two real-time seconds before counting, while
 * the plain path starts counting at once; both time their steps in unscaled time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class scoreScript : MonoBehaviour {
	public AudioSource coin;
	private int startScore;
	private int finalScore;
	private int playSound;
	private float timer;
	public Text finalTextScore;
	
	// Use this for initialization
	void Start () {
	}

	public void startAnimationScore(int score){
		finalScore = score;
		timer = score;
		playSound = 0;
		StartCoroutine ("animationFinalScore");
	}

	public void startAnimationScoreWin(int score){
		finalScore = score;
		timer = score;
		finalTextScore.text = "Score: ";
		playSound = 0;
		StartCoroutine ("Counter");
	}

	IEnumerator Counter()
	{
		// This local shadows the field, so the two-second delay leaves the field's step budget
		// untouched.
		float timer = 2;

		while (true) {
			float pauseEndTime = Time.realtimeSinceStartup + 1;
			while (Time.realtimeSinceStartup < pauseEndTime) {
				yield return 0;
			}
			timer--;
			if (timer == 0) {
				StartCoroutine ("animationFinalScore");
				StopCoroutine("Counter");
			}
		}
	}

	IEnumerator animationFinalScore()
	{
		while(true) {
			float pauseEndTime = Time.unscaledTime + 0.01f;
			while (Time.unscaledTime < pauseEndTime) {
				
				yield return 0;
			}
			playSound++;
			// Timer starts at the score and drops by 1 per step while the count rises by 5. For a
			// score of 20, the count shows 5, 10 and 15, then reaches 20 and prints the final
			// value.
			timer--;
			startScore += 5;
			if (timer != 0) {
				if (startScore < finalScore) {
					if (playSound == 5) {
						coin.Play ();
						playSound = 0;
					}
					finalTextScore.text = "Score: " + startScore;
				}
				else {
					finalTextScore.text = "Score: " + finalScore;
					StopCoroutine("animationFinalScore");
				}
			}
		}

	}
	
}
