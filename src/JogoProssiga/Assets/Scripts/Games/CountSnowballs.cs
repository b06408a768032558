/*
 * Runs a number-matching round game with a character and a snowball. Each question sets the frames
 * of the number buttons and of point, and the player clicks the button whose frame matches point.
 * A right answer moves the character to critoY, plays its good animation and throws the snowball
 * onto it. A wrong answer plays the bad animation and throws the snowball at the screen, costing a
 * life. Both paths reach HideCrito, which either ends the game by score after toAsk questions or
 * returns the character and calls putQ. Steps are chained by tween callbacks and by Invoke with
 * method-name strings, so renaming those methods breaks the chain.
 */
using UnityEngine;
using UnityEngine.UI;
using EduUtils.GameUtil;
using EduUtils.Gui;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Interface;

public class CountSnowballs : MainGameScript
{
	public LifeHUD lifeHUD;
	
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;

	public ParticleSystemCleaner goodEffectPrefab;

	public ObjectSequence[] numbers;
	public ObjectSequence point;
	public ObjectSequence snowball;

	public Transform critoTransform;
	public Animator critoAnimator;

	/// <summary>
	/// World y the character moves to before either animation; critoInitialYPosition is where it
	/// returns afterwards.
	/// </summary>
	public float critoY = 0.58f;
	public float critoMoveSpeed = 1f;

	public int toAsk = 5;

	public bool canClick;

	private Randomizer rndNumber;
	private int asked;
	private int lastNumber = -1;
	private float critoInitialYPosition;
	/// <summary>
	/// Correct answers so far, compared against half of toAsk at the end.
	/// </summary>
	private int score;
	/// <summary>
	/// Scene position of the snowball at start, restored before each good throw and at the end of
	/// each round.
	/// </summary>
	private Vector3 snowballInitialPosition;

	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	private SoundClip bgClip;

	void Start ()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		
		bgClip = sManager.addSound( bg, "BACKGROUND" );
		bgClip.RelativeVolume = 0.126f;
		
		goodFXClip = sManager.addSound( goodFX, "SFX" );
		badFXClip = sManager.addSound( badFX, "SFX" );
		
		//play loop
		sManager.Play( bgClip ).loop = true;

		foreach ( ObjectSequence number in numbers )
		{
			number.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate( NumberClicked );
		}

		// Built from the first number button's children; its draws serve as frame indices for
		// every button and for point.
		rndNumber = new Randomizer( numbers[0].children, false );

		critoInitialYPosition = critoTransform.position.y;
		snowballInitialPosition = snowball.transform.position;
		putQ();
	}

	private void NumberClicked ( GameObject target, MouseEventType type)
	{
		if ( type == MouseEventType.MOUSE_DOWN && canClick)
		{
			// Only one answer per round; putQ turns clicks back on.
			canClick = false;

			//move crito to the posittion of the number he is going to throw the snowball
			critoTransform.position = new Vector3( target.transform.position.x, critoTransform.position.y, critoTransform.position.z );

			// Matching frame indices, not displayed content, decide the answer.
			if ( target.GetComponent<ObjectSequence>().CurrentChildIndex == point.CurrentChildIndex )
			{
				Debug.Log( "GOOD CLICK" );
				sManager.Play( goodFXClip );

				Instantiate( goodEffectPrefab, target.transform.position, Quaternion.identity );

				score++;
				snowball.transform.position = new Vector3( target.transform.position.x, snowball.transform.position.y, snowball.transform.position.z );
				critoTransform.DOMoveY( critoY, critoMoveSpeed ).SetEase( Ease.Linear ).OnComplete( DoCritoGoodAnimation );
			}
			else
			{
				Debug.Log( "BAD CLICK" );
				sManager.Play( badFXClip );
				critoTransform.DOMoveY( critoY, critoMoveSpeed ).SetEase( Ease.Linear ).OnComplete( DoCritoBadAnimation );
			}
		}
	}

	private void DoCritoGoodAnimation()
	{
		critoAnimator.Play( "good_crito", 0 );
		// Invoke calls by name after 0.5 seconds, so the good animation plays before the throw.
		Invoke( "SnowballAnimation", 0.5f );
	}

	private void SnowballAnimation()
	{
		snowball.setCurrentChildIndex( 0 );
		snowball.CurrentChild.transform.localScale = Vector3.one;
		snowball.gameObject.SetActive( true );
		snowball.transform.position = snowballInitialPosition;

		// The snowball flies from its start position to 1.8 units above the character while its
		// frame shrinks to 0.3 scale. Both tweens take 0.5 seconds, and the hit is handled when
		// the scale tween completes.
		snowball.transform.DOMove( new Vector3( critoTransform.position.x, critoTransform.position.y + 1.8f, 0 ), 0.5f ).SetEase( Ease.Linear );
		snowball.CurrentChild.transform.DOScale( new Vector3( 0.3f, 0.3f, 0.3f ), 0.5f ).SetEase( Ease.Linear ).OnComplete( SnowballHitCrito );
	}

	private void SnowballHitCrito()
	{
		// Frame 3 shows the hit on the character; HideCrito follows after 1.2 seconds.
		snowball.setCurrentChildIndex( 3 );
		Invoke( "HideCrito", 1.2f );
	}

	private void DoCritoBadAnimation()
	{
		critoAnimator.Play( "bad_crito", 0 );
		Invoke( "CritoThrowsSnowball", 0.7f );
	}

	private void CritoThrowsSnowball()
	{
		// Parenting to the character makes the local offset below place the snowball relative to
		// it.
		snowball.transform.parent = critoTransform;
		snowball.transform.localPosition = new Vector3( -0.92f, 2, 0 );
		snowball.setCurrentChildIndex( 1 );
		snowball.CurrentChild.transform.localScale = Vector3.one;
		snowball.gameObject.SetActive( true );

		// DOMove targets a world position, so the snowball travels to the world origin while
		// growing to three times its size.
		snowball.transform.DOMove( Vector3.zero, 0.5f ).SetEase( Ease.Linear );
		snowball.CurrentChild.transform.DOScale( new Vector3( 3, 3, 3 ), 0.5f ).SetEase( Ease.Linear ).OnComplete( SnowballHitPlayer );
	}

	private void SnowballHitPlayer()
	{
		// The result of decreaseLifes is used as lives left; at zero the game ends immediately and
		// HideCrito is not scheduled.
		if ( lifeHUD.decreaseLifes() == 0 )
		{
			canClick = false;
			Debug.Log( "END GAME BAD" );
			die( 0 );
			return;
		}

		// Unparented so that the position reset in HideCrito is applied in world space.
		snowball.transform.parent = null;
		snowball.setCurrentChildIndex( 2 );
		Invoke( "HideCrito", 1 );
	}

	private void HideCrito()
	{
		if ( asked >= toAsk )
		{
			// At least half the questions, rounded up, must be right: with toAsk 5 the player
			// needs a score of 3.
			if ( score >= Mathf.CeilToInt( toAsk / 2f ) )
			{
				Debug.Log( "END GAME GOOD" );
				die( 1 );
			}
			else
			{
				Debug.Log( "END GAME BAD" );
				die( 0 );
			}
		}
		else
		{
			snowball.gameObject.SetActive( false );
			snowball.transform.position = snowballInitialPosition;
			critoAnimator.Play( "idle_crito", 0 );
			// putQ runs only after the character is back at its starting height.
			critoTransform.DOMoveY( critoInitialYPosition, critoMoveSpeed ).SetEase( Ease.Linear ).OnComplete( putQ );
		}
	}

	private void putQ()
	{
		asked++;

		// The randomizer is reset each round before filling the buttons, and is reset again below
		// only if it runs out while the target is drawn.
		rndNumber.randomRule.Reset();
		foreach ( ObjectSequence number in numbers )
		{
			number.setCurrentChildIndex( rndNumber.getRandom( false ) );
		}

		int value;
		// The target frame must differ from the previous round's; point then shows it.
		do
		{
			if ( !rndNumber.randomRule.hasNumbersLeft() )
			{
				rndNumber.randomRule.Reset();
			}
			value = rndNumber.getRandom( false );
		}while ( value == lastNumber );
		lastNumber = value;
		
		point.setCurrentChildIndex( value );

		canClick = true;
	}

	
}
