/*
 * Runs a star-picking round game. Each question plays a spoken prompt naming a row, and the player
 * must click a star belonging to that row. A correct star is lit frame by frame and recorded. A
 * wrong star costs a life and is ignored for the rest of the question. putQ poses each question,
 * StarClicked judges clicks, and GrowStar and GoodEffectDone chain on to the next question. After
 * toAsk correct answers, ConnectingStars draws line segments around the lit stars and ends the
 * game with a win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EduUtils.GameUtil;
using EduUtils.Gui;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Interface;

public class ConnectStars : MainGameScript
{
	public LifeHUD lifeHUD;
	
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	/// <summary>
	/// Spoken prompts indexed by row; putQ and the re-listen button play speechFXClip[rowAsked], so
	/// there must be one entry for every row value the randomizer can return.
	/// </summary>
	public AudioClip[] speechFX;

	public ParticleSystemCleaner goodEffectPrefab;

	public ObjectSequence[] stars;
	public GameObject linePrefab;
	public GameObject reListenButton;

	/// <summary>
	/// Total seconds the lighting takes; GrowStar splits it evenly over the frame steps.
	/// </summary>
	public float starGrowTime = 0.5f;
	public int toAsk = 4;

	public float connectStarsSpeed = 0.05f;

	public bool canClick;

	private Randomizer rndStarPosition;
	/// <summary>
	/// Counts questions posed, including the current one, because putQ increments it before asking.
	/// </summary>
	private int asked;
	private int rowAsked;
	/// <summary>
	/// Stars clicked wrongly during the current question; putQ replaces the list each question, so
	/// a wrong star costs at most one life per question.
	/// </summary>
	private List<GameObject> alreadyClicked;
	/// <summary>
	/// Array indices of correctly clicked stars, in click order; ConnectingStars joins them in that
	/// order and closes the loop.
	/// </summary>
	private List<int> fullStars;

	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	private SoundClip bgClip;

	private SoundClip[] speechFXClip;
	private AudibleSound reListenSound;

	void Start ()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();

		bgClip = sManager.addSound( bg, "BACKGROUND" );
		bgClip.RelativeVolume = 0.126f;

		goodFXClip = sManager.addSound( goodFX, "SFX" );
		badFXClip = sManager.addSound( badFX, "SFX" );
		
		speechFXClip = new SoundClip[ speechFX.Length ];
		for ( int i = 0; i < speechFX.Length; i++ )
		{
			speechFXClip[ i ] = sManager.addSound( speechFX[i], "VOICE");
		}
		
		//play loop
		sManager.Play( bgClip ).loop = true;
		
		foreach ( ObjectSequence star in stars )
		{
			star.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate( StarClicked );
		}

		reListenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate( ReListenButtonCliked );

		rndStarPosition = new Randomizer( 0, 2, false );

		fullStars = new List<int>();

		// putQ comes last because it plays speechFXClip and reads rndStarPosition, both set up
		// above.
		putQ();
	}

	private void ReListenButtonCliked ( GameObject target, MouseEventType type)
	{
		if ( type == MouseEventType.MOUSE_DOWN && canClick)
		{
			if ( reListenSound != null )
			{
				// Replays only when the prompt is not already playing, so repeated clicks do not
				// stack voices.
				if ( !reListenSound.isPlaying )
				{
					reListenSound.Play();
				}
			}
			else
			{
				// When no sound handle is held, the prompt for the current row is started and its
				// handle kept for later replays.
				reListenSound = sManager.Play( speechFXClip[ rowAsked ] );
			}
		}
	}

	private void StarClicked ( GameObject target, MouseEventType type )
	{
		if ( type == MouseEventType.MOUSE_DOWN && canClick )
		{
			if ( !alreadyClicked.Contains(target) )
			{
				ObjectSequence targetSequence = target.GetComponent<ObjectSequence>();
				int targetStarIndex = System.Array.IndexOf( stars, targetSequence );
				int trueIndex = targetStarIndex;
				// Maps the star's array position to a row: indices 0 to 2 are row 0, indices 3, 7
				// and 8 are row 1, and the rest are row 2. For example, star 5 maps to row 2.
				// Reordering the stars array in the scene changes which row each star answers.
				if ( targetStarIndex <= 2 )
				{
					targetStarIndex = 0;
				}
				else if ( targetStarIndex == 3 || targetStarIndex == 7 || targetStarIndex == 8 )
				{
					targetStarIndex = 1;
				}
				else
				{
					targetStarIndex = 2;
				}

				if ( targetStarIndex == rowAsked )
				{
					// Clicks stay off until the lighting and particle effect finish and putQ turns
					// them back on.
					canClick = false;
					// Once unsubscribed, this star cannot be answered again in a later question.
					target.GetOrAddComponent<MouseEventSystem>().MouseEvent -= new GenericMouseEvent<GameObject>.MouseDelegate( StarClicked );
					Debug.Log( "GOOD ROW CLICKED" );
					sManager.Play( goodFXClip );

					// The array index is stored rather than the row, because ConnectingStars needs
					// star positions.
					fullStars.Add( trueIndex );

					// Gives the per-step delay: with starGrowTime 0.5 and five frames, each of the
					// four steps waits 0.125 seconds. Every star is assumed to have as many
					// children as stars[0].
					StartCoroutine( GrowStar( targetSequence, starGrowTime/( stars[0].children.Length - 1 ) ) );
				}
				else
				{
					Debug.Log( "BAD ROW CLICKED" );
					sManager.Play( badFXClip );
					alreadyClicked.Add( target );

					// The result of decreaseLifes is treated as lives left; at zero the game ends
					// as a loss with clicks disabled.
					if ( lifeHUD.decreaseLifes() == 0 )
					{
						canClick = false;
						Debug.Log( "END GAME BAD" );
						die( 0 );
						return;
					}
				}
			}
		}
	}

	IEnumerator GrowStar ( ObjectSequence targetSequence, float waitTime )
	{
		// Advances one frame per step from the current frame, so a star starting at frame 0 ends
		// on its last frame.
		for ( int i = 0; i < stars[0].children.Length - 1; i++ )
		{
			yield return new WaitForSeconds( waitTime );
			targetSequence.setCurrentChildIndex( targetSequence.CurrentChildIndex + 1 );
		}

		ParticleSystemCleaner ps = Instantiate( goodEffectPrefab, targetSequence.transform.position, Quaternion.identity );
		// The next step waits for this effect to finish, so GoodEffectDone runs once per correct
		// answer.
		ps.ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate( GoodEffectDone );
	}

	private void GoodEffectDone ( ParticleSystemEvent target )
	{
		// A question only moves on after a correct click, so this branch is reached after toAsk
		// correct stars.
		if ( asked >= toAsk )
		{
			for ( int i = 0; i < stars.Length; i++ )
			{
				// Frame 0 marks a star that was never lit; those stars are hidden before the lines
				// are drawn.
				if ( stars[ i ].CurrentChildIndex == 0 )
				{
					stars[ i ].gameObject.SetActive( false );
				}
			}

			StartCoroutine( ConnectingStars( fullStars ) );
		}
		else
		{
			putQ();
		}
	}

	IEnumerator ConnectingStars ( List<int> fullStars )
	{
		// nextI wraps to 0 on the last star, so the final segment closes the shape back to the
		// first lit star.
		for ( int i = 0; i < fullStars.Count; i++ )
		{
			int nextI = i + 1;
			if ( nextI >= fullStars.Count )
			{
				nextI = 0;
			}

			Vector3 startPos = stars[ fullStars[ i ] ].transform.position;
			Vector3 endPos = stars[ fullStars[ nextI ] ].transform.position;
			float increaseValue = 0;

			Vector3 pointPos;
			// Places a segment every 0.5 units toward the end star and stops once the last one
			// lies within 0.5 of it. For stars 2.2 apart, segments go at 0.5, 1.0, 1.5 and 2.0.
			// With a single lit star the direction is zero, so one segment lands on the star and
			// the loop stops.
			do
			{
				increaseValue += 0.5f;
				pointPos = LerpByDistance( startPos, endPos, increaseValue );

				GameObject line = Instantiate( linePrefab, pointPos, Quaternion.identity );
				line.transform.LookAt2D( endPos );

				yield return new WaitForSeconds( connectStarsSpeed );
			}while ( Vector3.Distance( pointPos, endPos) > 0.5f );
		}

		sManager.Play( goodFXClip );

		// A final effect at the world origin; the win is reported only when it finishes.
		ParticleSystemCleaner ps = Instantiate( goodEffectPrefab, Vector3.zero, Quaternion.identity );
		ps.ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate( EndGame );
	}

	/// <summary>
	/// Returns the point x world units from A in the direction of B, not a fraction of the way
	/// there; an x larger than the distance overshoots B.
	/// </summary>
	public Vector3 LerpByDistance( Vector3 A, Vector3 B, float x)
	{
		Vector3 P = x * Vector3.Normalize(B - A) + A;
		return P;
	}

	private void EndGame ( ParticleSystemEvent target )
	{
		Debug.Log( "END GAME GOOD" );
		die( 1 );
	}

	private void putQ()
	{
		asked++;
		// A fresh list each question, so stars marked wrong earlier can be clicked again.
		alreadyClicked = new List<GameObject>();
		
		// When the randomizer reports no values left, it is reset so rows can keep being drawn for
		// any toAsk.
		if ( !rndStarPosition.randomRule.hasNumbersLeft() )
		{
			rndStarPosition.randomRule.Reset();
		}
		
		rowAsked = rndStarPosition.getRandom( false );


		Debug.Log( "Row asked: " + rowAsked );
		// The handle is kept so the re-listen button replays this same prompt.
		reListenSound = sManager.Play( speechFXClip[ rowAsked ] );
		canClick = true;
	}
	
}
