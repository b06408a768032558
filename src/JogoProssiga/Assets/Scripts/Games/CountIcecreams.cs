/*
 * Runs a counting round game. Each question plays a spoken prompt for a colour and a count, and
 * the player moves ice creams from the fridge into cones until the cones hold exactly that many of
 * the asked colour. putQ chooses the colour and the count and paints the fridge. IceCreamClicked
 * moves a picked ice cream into the first free cone, and CheckForWin tests the cones after every
 * pick. A win shows a face and a particle effect; when the effect finishes, the game either ends
 * after toAsk questions or clears the cones and asks again. The reset button clears the cones in
 * the middle of a question.
 */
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

public class CountIcecreams : MainGameScript
{
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip clickFX;
	public AudioClip[] speechFX;

	public ParticleSystemCleaner goodEffectPrefab;

	public ObjectSequence[] iceCreams;
	public ObjectSequence[] iceCreamsInCone;
	/// <summary>
	/// Frame 0 is set on reset, and another frame is drawn from rndGoodFace on a win.
	/// </summary>
	public ObjectSequence iceCreamFace;
	public GameObject reListenButton;
	public GameObject resetButton;

	public int toAsk = 5;

	public bool canClick;

	private Randomizer rndColor;
	private Randomizer rndNumber;
	private Randomizer rndGoodFace;
	private int asked;
	/// <summary>
	/// Count from the previous question; putQ redraws until the new count differs from it.
	/// </summary>
	private int lastNumber = -1;
	/// <summary>
	/// Colour index, used directly as the child frame of each ice-cream sequence.
	/// </summary>
	private int goodColor;
	private int goodNumber;
	private int iceCreamIndex = -1;
	/// <summary>
	/// Picks made this question minus one: -1 means none, and clicks stop once it reaches 2, which
	/// allows three picks.
	/// </summary>
	private int iceCreamCount = -1;
	private bool badClick;

	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip clickFXClip;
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
		clickFXClip = sManager.addSound( clickFX, "SFX" );
		
		speechFXClip = new SoundClip[ speechFX.Length ];
		for ( int i = 0; i < speechFX.Length; i++ )
		{
			speechFXClip[ i ] = sManager.addSound( speechFX[i], "VOICE");
		}
		
		//play loop
		sManager.Play( bgClip ).loop = true;
		
		//add click event for ice cream in the fridge
		foreach ( ObjectSequence iceCream in iceCreams )
		{
			iceCream.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate( IceCreamClicked );
		}

		reListenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate( ReListenButtonCliked );
		resetButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate( ResetButtonClicked );

		// Colour values are drawn over the fridge ice creams' child frames, so each value is a
		// usable frame index.
		rndColor = new Randomizer( 0, iceCreams[ 0 ].children.Length - 1, false );
		rndNumber = new Randomizer( 1, 3, false );
		rndGoodFace = new Randomizer( 1, 3, false );

		putQ();
	}

	private void ResetButtonClicked ( GameObject target, MouseEventType type)
	{
		if ( type == MouseEventType.MOUSE_DOWN && canClick)
		{
			// Lets the player start over while the question and the fridge colours stay the same.
			ResetIceCreams();
		}
	}

	private void GoodEffectDone ( ParticleSystemEvent target )
	{
		// asked is incremented before each question, so with toAsk 5 the game ends after the fifth
		// correct answer.
		if ( asked >= toAsk )
		{
			Debug.Log( "END GAME GOOD" );
			die( 1 );
		}
		else
		{
			ResetIceCreams();
			putQ();
		}
	}

	private void ResetIceCreams()
	{
		// Set back to -1 so three more picks are allowed.
		iceCreamCount = -1;

		foreach ( ObjectSequence iceCream in iceCreams )
		{
			if ( !iceCream.gameObject.activeSelf )
			{
				iceCream.gameObject.SetActive( true );
			}
		}

		foreach ( ObjectSequence iceCream in iceCreamsInCone )
		{
			if ( iceCream.gameObject.activeSelf )
			{
				iceCream.gameObject.SetActive( false );
			}
		}

		iceCreamFace.setCurrentChildIndex( 0 );

		if ( badClick )
		{
			badClick = false;
			canClick = true;
		}
	}

	private int GetFirstNotActiveIceCreamInConesIndex()
	{
		// Returns 0 both when slot 0 is free and when every slot is taken. IceCreamClicked calls
		// it with at most two cones filled, so with at least three cones a free slot is found.
		int result = 0;
		for ( int i = 0; i < iceCreamsInCone.Length; i++ )
		{
			if ( !iceCreamsInCone[ i ].gameObject.activeSelf )
			{
				result = i;
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Same search over the fridge, with the same ambiguity: 0 means slot 0 is free or no slot is
	/// free.
	/// </summary>
	private int GetFirstNotActiveIceCreamIndex()
	{
		int result = 0;
		for ( int i = 0; i < iceCreams.Length; i++ )
		{
			if ( !iceCreams[ i ].gameObject.activeSelf )
			{
				result = i;
				break;
			}
		}
		
		return result;
	}
	
	private void IceCreamClicked ( GameObject target, MouseEventType type )
	{
		// The count check caps picks at three per question; further picks need the reset button.
		if ( type == MouseEventType.MOUSE_DOWN && canClick && iceCreamCount < 2 )
		{
			sManager.Play( clickFXClip );
			iceCreamCount++;
			iceCreamIndex = GetFirstNotActiveIceCreamInConesIndex();
			// The cone copies the picked ice cream's colour frame before the fridge one is hidden,
			// and ResetIceCreams restores the fridge one later.
			iceCreamsInCone[ iceCreamIndex ].setCurrentChildIndex( target.GetComponent<ObjectSequence>().CurrentChildIndex );
			target.SetActive( false );
			iceCreamsInCone[ iceCreamIndex ].gameObject.SetActive( true );
			CheckForWin();
		}
	}

	private void CheckForWin()
	{
		int goodCount = 0;
		// Counts filled cones of the asked colour from the first slot, and the first wrong colour
		// stops the count, so one wrong pick blocks a win until reset. With goodNumber 2 and two
		// correct picks, the count reaches 2 and the question is won right after the second pick.
		for ( int i = 0; i < iceCreamsInCone.Length; i++ )
		{
			if ( iceCreamsInCone[ i ].gameObject.activeSelf )
			{
				if ( iceCreamsInCone[ i ].CurrentChildIndex == goodColor )
				{
					goodCount++;
				}
				else
				{
					break;
				}
			}
		}

		if ( goodCount == goodNumber )
		{
			// Clicks stay off until the effect finishes and the next question is posed.
			canClick = false;
			Debug.Log( "GOOD CLICK" );
			sManager.Play( goodFXClip );

			if ( !rndGoodFace.randomRule.hasNumbersLeft() )
			{
				rndGoodFace.randomRule.Reset();
			}
			// The winning face frame comes from rndGoodFace, while reset puts frame 0 back.
			iceCreamFace.setCurrentChildIndex( rndGoodFace.getRandom( false ) );

			ParticleSystemCleaner ps = Instantiate( goodEffectPrefab, Vector3.zero, Quaternion.identity );
			ps.ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate( GoodEffectDone );
		}
	}

	private void ReListenButtonCliked ( GameObject target, MouseEventType type)
	{
		if ( type == MouseEventType.MOUSE_DOWN && canClick)
		{
			if ( reListenSound != null )
			{
				if ( !reListenSound.isPlaying )
				{
					reListenSound.Play();
				}
			}
			else
			{
				// Prompts are grouped three per colour and ordered by count: colour 2 with count 3
				// plays clip 2*3+3-1 = 8.
				reListenSound = sManager.Play( speechFXClip[ goodColor * 3 + goodNumber - 1 ] );
			}
		}
	}

	private void putQ()
	{
		asked++;

		if ( !rndColor.randomRule.hasNumbersLeft() )
		{
			rndColor.randomRule.Reset();
		}
		// The colour is drawn first. The same randomizer is drawn again below for the distracting
		// colours, so both share its remaining values.
		goodColor = rndColor.getRandom( false );

		// Redraws until the count differs from the previous question's, so two questions in a row
		// never ask for the same number.
		do
		{
			if ( !rndNumber.randomRule.hasNumbersLeft() )
			{
				rndNumber.randomRule.Reset();
			}
			goodNumber = rndNumber.getRandom( false );
		}while ( goodNumber == lastNumber );
		lastNumber = goodNumber;

		List<int> goodIceCreams = new List<int>();

		// Picks goodNumber distinct fridge slots for the asked colour. This needs more fridge
		// slots than the largest count, or the distinct-slot loops never end.
		for ( int i = 0; i < goodNumber; i++ )
		{
			int randNum;
			do
			{
				randNum = Random.Range( 0, iceCreams.Length );
			}while ( goodIceCreams.Contains( randNum ) );

			goodIceCreams.Add( randNum );
		}

		// One extra distinct slot also gets the asked colour, so the fridge holds goodNumber + 1
		// of it and the player has to stop at the right count.
		int rnd;
		do
		{
			rnd = Random.Range( 0, iceCreams.Length );
		}while ( goodIceCreams.Contains( rnd ) );
		goodIceCreams.Add( rnd );

		for ( int i = 0; i < iceCreams.Length; i++ )
		{
			if ( !goodIceCreams.Contains( i ) )
			{
				int newColor;
				// Every other slot gets a colour different from the asked one; this loop only ends
				// if at least two colours exist.
				do
				{
					if ( !rndColor.randomRule.hasNumbersLeft() )
					{
						rndColor.randomRule.Reset();
					}
					newColor = rndColor.getRandom( false );
				}while ( newColor == goodColor );

				iceCreams[ i ].setCurrentChildIndex( newColor );
			}
			else
			{
				iceCreams[ i ].setCurrentChildIndex( goodColor );
			}
		}

		// Slot goodIceCreams[0] always holds the asked colour, so its frame name identifies that
		// colour in the log.
		Debug.Log( "Asking for: " + goodNumber + " "+ iceCreams[ goodIceCreams[ 0 ] ].CurrentChild.name + " icecreams" );
		// The handle is kept so the re-listen button replays it instead of starting a second copy.
		reListenSound = sManager.Play( speechFXClip[ goodColor * 3 + goodNumber - 1 ] );
		canClick = true;
	}
}
