/*
 * Runs the trivia hole. After the intro it builds twenty questions from Language strings and picks
 * the next one in a rotation saved in PlayerPrefs. It then shows that question with its answers
 * spread across four buttons and a 30-second timer. A button press or the timer running out
 * decides the result and shows the matching UI and sound. Continue hides that UI, opens the gate
 * only on a correct answer, and starts the level. m_waitingForAnswer limits the countdown to the
 * time between ShowQuestion and an answer.
 */
using UnityEngine; 
using System;
using System.Xml;
using System.Collections.Generic;

public class Question
{
	public string m_question = string.Empty;
	/// <summary>
	/// Index 0 holds the correct answer and 1 to 3 the wrong ones, which ShowQuestion relies on.
	/// </summary>
	public string[] m_answers = new string[4];
}

public class TriviaHoleSpecialCode : MonoBehaviour 
{
	public GameObject 		m_questionUI;
	public SpriteText 		m_questionText;
	public SpriteText[] 	m_buttonText;
	public Animation 		m_gateAnimation;
	public GameObject		m_correctUI;
	public GameObject 		m_incorrectUI;
	public SpriteText		m_timerText;
	
	public AudioClip		m_correctSound;
	public AudioClip		m_incorrectSound;

	private int				m_questionToUse;	
	private int				m_correctButton;
	private bool			m_gotCorrectAnswer;
	private bool			m_waitingForAnswer;
	private Framework.GameTimer m_questionTimer = new Framework.GameTimer(30f);
	
	List<Question> m_questions = new List<Question>();
	
	public void FinishedIntro()
	{
		m_questionTimer.Reset();
		
		XmlDocument doc = new XmlDocument();
		try
		{
			TextAsset xmlAsset = (TextAsset)Resources.Load( "TriviaQuestions" );
			doc.LoadXml(xmlAsset.text);
		}
		catch(Exception exception)
		{
			Debug.LogError("Failed to load xml document: " + exception);
		}
		
		XmlNode quizQuestionElement = doc.FirstChild;			
		quizQuestionElement = quizQuestionElement.NextSibling;
		
		quizQuestionElement = quizQuestionElement.FirstChild;
		
		XmlNode child = null;		
		// i runs from 1 to 20 to match the key suffixes TRIVIA_QUESTION_1 to TRIVIA_QUESTION_20.
		for( int i = 1; i < 21; i++ )
		{
			Question anQuestion = new Question();
			anQuestion.m_question = Language.Get( "TRIVIA_QUESTION_" + i );
			
			child = quizQuestionElement.FirstChild;
			anQuestion.m_answers[0] = Language.Get( "TRIVIA_QUESTION_" + i + "_CORRECT" );
			anQuestion.m_answers[1] = Language.Get( "TRIVIA_QUESTION_" + i + "_WRONG_1" );
			anQuestion.m_answers[2] = Language.Get( "TRIVIA_QUESTION_" + i + "_WRONG_2" );
			anQuestion.m_answers[3] = Language.Get( "TRIVIA_QUESTION_" + i + "_WRONG_3" );
			
			m_questions.Add( anQuestion );
        }
		
		// A missing key reads as 0, so the first session uses index 1, and after index 19 the
		// rotation goes back to 0.
		int lastQuestionInd = PlayerPrefs.GetInt("LastQuestionIndex");
		lastQuestionInd++;
		if( lastQuestionInd >= m_questions.Count )
		{
			lastQuestionInd = 0;
		}
		PlayerPrefs.SetInt( "LastQuestionIndex", lastQuestionInd );
		m_questionToUse = lastQuestionInd;
		
		InGame.Instance.ShowHUD( false );	//Don't allow the player to do anything on the HUD while answering questions.
		
		ShowQuestion();
	}
	
	void Update()
	{
		if( m_waitingForAnswer )
		{
			float timeLeft = m_questionTimer.GetTimeRemaining();
			m_timerText.Text = timeLeft.ToString( "F1" ) + string.Empty;
			// A true return means time ran out, which counts as a wrong answer.
			if( m_questionTimer.Update( GameTime.deltaTime ) )
			{
				m_timerText.Text = "0.0";
				m_waitingForAnswer = false;
				
				m_questionUI.SetActiveRecursively( false );
				
				IncorrectAnswer();
			}
		}
	}
	
	void ShowQuestion()
	{
		m_questionUI.SetActiveRecursively( true );
		
		m_questionText.Text = m_questions[m_questionToUse].m_question;
		
		// The upper bound is exclusive, giving buttons 0 to 3, so if the correct answer lands on
		// button 2, buttons 0, 1 and 3 get wrong answers 1, 2 and 3.
		int correctAnswerButton = UnityEngine.Random.Range( 0, 4 );
		m_buttonText[correctAnswerButton].Text = m_questions[m_questionToUse].m_answers[0];		//Correct answer is at position 1 always.
		
		int wrongAnswerNumber = 1;
		for( int i = 0; i < 4; i++ )
		{
			if( i != correctAnswerButton )
			{
				m_buttonText[i].Text = m_questions[m_questionToUse].m_answers[wrongAnswerNumber];
				wrongAnswerNumber++;
			}
		}
		
		m_correctButton = correctAnswerButton;
		
		
		m_waitingForAnswer = true;
	}
	
	public void ButtonPressed( int buttonInd )
	{
		if( buttonInd == m_correctButton )
		{
			CorrectAnswer();
		}
		else
		{
			IncorrectAnswer();
		}
		
		// The UI is hidden and the flag cleared for both results, so Update stops counting down.
		m_questionUI.SetActiveRecursively( false );
		
		m_waitingForAnswer = false;
	}
	
	void CorrectAnswer()
	{
		m_correctUI.SetActiveRecursively( true );
		m_gotCorrectAnswer = true;
		
		SoundManager.Instance.PlaySoundAt( m_correctSound, Vector3.zero, 1.0f );
	}
	
	void IncorrectAnswer()
	{
		m_incorrectUI.SetActiveRecursively( true );
		m_gotCorrectAnswer = false;
		
		SoundManager.Instance.PlaySoundAt( m_incorrectSound, Vector3.zero, 1.0f );
	}
	
	public void Continue()
	{
		m_correctUI.SetActiveRecursively( false );
		m_incorrectUI.SetActiveRecursively( false );
		
		// After a wrong answer the gate stays shut, but the level still begins.
		if( m_gotCorrectAnswer )
		{
			m_gateAnimation.Play();
		}
		else
		{
		}
		
		InGame.Instance.BeginLevel();
	}
	
	public void FinishedHole()
	{
		InGame.Instance.FinishedHole();
		
		// Resetting here gives the next question the full 30 seconds.
		m_questionTimer.Reset();
	}
	
	public void StartNextShot()
	{
		InGame.Instance.StartNextShot();
	}
}
