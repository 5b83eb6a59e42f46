using System;
using System.Collections;
using System.Windows.Forms;

namespace QW_API
{
	#region Question - information object

	/// <summary>
	/// The information about the question. The object is populated in buildQuestion() call
	/// </summary>
	internal class Question
	{
		#region public constants

		/// <summary>
		/// These type strings are compared in Formatter.qfFormatOne to choose how answer text is
		/// encoded. Matching answers are encoded separately on each side of '='.
		/// </summary>
		public const string MATCHING_QUESTION_TYPE_STRING		= "mt";
		public const string SHORT_ANSWER_QUESTION_TYPE_STRING	= "s";
		public const string PARAGRAPH_QUESTION_TYPE_STRING		= "p";
		public const string OTHER_TYPE_STRING					= "";

		#endregion
		
		#region private members
		private string _Title;
		private QuestionType _Type;
		private string _TypeString;
		
		private int _QuestionNumber;
		private string _QuestionText;
		private string _QuestionFeedback;
		
		private AnswerChoices	_AnswerChoises;
		private AnswerFeedbacks _AnswerFeedbacks;
		private CorrectAnswers _CorrectAnswers;
		#endregion

		#region properties
		
		public string Title
		{
			get{return _Title;}
			set{_Title=value;}
		}

		public QuestionType Type
		{
			get{return _Type;}
			set{_Type=value;}
		}

		public string TypeString
		{
			get{return _TypeString;}
			set{_TypeString=value;}
		}
		
		public int QuestionNumber
		{
			get{return _QuestionNumber;}
			set{_QuestionNumber=value;}
		}

		public string QuestionText
		{
			get{return _QuestionText;}
			set{_QuestionText=value;}
		}

		public string QuestionFeedback
		{
			get{return _QuestionFeedback;}
			set{_QuestionFeedback=value;}
		}

		public AnswerChoices answerChoises
		{
			get{return _AnswerChoises;}
			set{_AnswerChoises=value;}
		}

		public AnswerFeedbacks answerFeedbacks
		{
			get{return _AnswerFeedbacks;}
			set{_AnswerFeedbacks=value;}
		}

		public CorrectAnswers correctAnswers
		{
			get{return _CorrectAnswers;}
			set{_CorrectAnswers=value;}
		}
				
		#endregion

		#region constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public Question()
		{
			// Non-null defaults let the formatter encode and enumerate a question that was never
			// given any content.
			_Title="";
			_Type=QuestionType.Unknown;
			_TypeString="";
			_QuestionNumber=0;
			_QuestionText="";
			_QuestionFeedback="";
			_AnswerChoises=new AnswerChoices();
			_AnswerFeedbacks=new AnswerFeedbacks();
			_CorrectAnswers=new CorrectAnswers();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="title">Question title</param>
		/// <param name="type">Question type</param>
		/// <param name="typeString">Question type</param>
		/// <param name="questionNumber">Question number</param>
		/// <param name="questionText">Question text</param>
		/// <param name="questionFeedback">Question feedback</param>
		/// <param name="answerChoises">Answer choises</param>
		/// <param name="answerFeedbacks">Answer feedbacks</param>
		/// <param name="correctAnswers">Correct answers</param>
		public Question(string title, QuestionType type, string typeString, int questionNumber,
						string questionText, string questionFeedback,
						AnswerChoices answerChoises, AnswerFeedbacks answerFeedbacks, CorrectAnswers correctAnswers)
		{
			_Title=title;
			_Type=type;
			_TypeString=typeString;
			_QuestionNumber=questionNumber;
			_QuestionText=questionText;
			_QuestionFeedback=questionFeedback;
			_AnswerChoises=answerChoises;
			_AnswerFeedbacks=answerFeedbacks;
			_CorrectAnswers=correctAnswers;
		}
		#endregion
	}
	#endregion
	#region Component interface
	/// <summary>
	/// The base for all the question components
	/// </summary>
	public abstract class QuestionBase
	{
		/// <summary>
		/// Shared state for every question kind. The Add methods store text as given, and
		/// BuildQuestion copies it into _question.
		/// </summary>
		private string _Title;
		private string _QuestionText;
		private string _QuestionFeedback;

		/// <summary>
		/// Quiz.AddQuestion sets this to the question's 1-based position; a question added to a
		/// section keeps 0. Formatter replaces the NID with a fixed value for every type it handles.
		/// </summary>
		internal int _QuestionNumber;
		internal QuestionType _Type;
		protected string _TypeString;	
	
		/// <summary>
		/// Each component has one Question instance, and every GetQuestion call reuses it.
		/// Subclasses attach their own collections to it by reference.
		/// </summary>
		internal Question _question = new Question();
		private ArrayList _alQuestions = new ArrayList();

		#region Public Methods

		/// <summary>
		/// Overrides must call this first, so that title, text, type and number are set, and the
		/// answer collections are new and empty, before each kind attaches its own.
		/// </summary>
		internal virtual void BuildQuestion() // to be overridden
		{
			_question.Title = _Title;
			_question.QuestionText = _QuestionText;			
			_question.Type = _Type;
			_question.TypeString=_TypeString;
			_question.QuestionFeedback=_QuestionFeedback;
			_question.QuestionNumber=_QuestionNumber;
			_question.answerChoises=new AnswerChoices();
			_question.answerFeedbacks=new AnswerFeedbacks();
			_question.correctAnswers=new CorrectAnswers();
		}

		/// <summary>
		/// The question is rebuilt on every call, so Add calls made after an earlier call still
		/// show up here.
		/// </summary>
		internal Question GetQuestion()
		{
			this.BuildQuestion();
			return _question;
		}

		public void AddTitle(string sTitle)
		{
			_Title=sTitle;
		}

		public void AddQuestionText(string sQuestionText)
		{
			_QuestionText=sQuestionText;
		}

		public void AddQuestionFeedback(string sQuestionFeedback)
		{
			_QuestionFeedback=sQuestionFeedback;
		}
		#endregion
		
		#region Public Properties

		protected string Title 
		{
			get {return _Title;}
			set {_Title=value;}
		}

		public string Question_Title
		{
			get{return _Title;}
		}

		protected string QuestionText
		{
			get{return _QuestionText;}
			set{_QuestionText=value;}
		}

		public string Question_Text
		{
			get{return _QuestionText;}
		}

		protected string QuestionFeedback 
		{
			get {return _QuestionFeedback;}
			set {_QuestionFeedback=value;}
		}

		#endregion

		internal ArrayList alQuestions {get {return _alQuestions;} set {_alQuestions=value;}}

	}
	#endregion

	#region Explanation

	/// <summary>
	/// Explanation. Nothing really there besides QuestionText
	/// </summary>
	public class Question_Explanation : QuestionBase
	{
		/// <summary>
		/// Explanation constructor
		/// </summary>
		public Question_Explanation()
		{
			// An explanation carries only question text. The formatter reads nothing else for this
			// type.
			_Type=QuestionType.Explanation;
			_TypeString=Question.OTHER_TYPE_STRING;
		}
		

		#region Public static methods

		internal override void BuildQuestion()
		{
			base.BuildQuestion ();
		}

		#endregion
	}

	#endregion

	#region Matching

	/// <summary>
	/// Matching. Simple set of linked pairs of Answers, no feedback involved.
	/// </summary>
	public class Question_Matching : QuestionBase
	{
		/// <summary>
		/// Keys are 'a', 'b' and so on, in the order pairs are added. A 27th pair throws, because
		/// Utilities.Alphabet holds only 26 letters.
		/// </summary>
		private AnswerChoices _acAnsChoices = new AnswerChoices();
		/// <summary>
		/// Matching constructor
		/// </summary>
		public Question_Matching()
		{
			_Type = QuestionType.Matching;
			_TypeString=Question.MATCHING_QUESTION_TYPE_STRING;
		}
		
		/// <summary>
		/// method that add a new matching pair
		/// </summary>
		/// <param name="sMatchingelement1">the correspondent answer</param>
		/// <param name="sMatchingElement2">the correspondee</param>
		public void AddMatchingPair(string sMatchingelement1, string sMatchingElement2)
		{
			// The pair is stored as "left = right". The formatter trims and encodes each side of
			// '=' and then turns '=' into ';'. Example: ("cat","big feline") is stored as "cat =
			// big feline", becomes "cat=big+feline", and is emitted as "cat;big+feline".
			_acAnsChoices.vAddAnswer(Utilities.Alphabet[_acAnsChoices.Count].ToString(),String.Format("{0} = {1}", sMatchingelement1, sMatchingElement2));
		}
		
		internal override void BuildQuestion ()
		{
			base.BuildQuestion();
			_question.answerChoises = _acAnsChoices;
		}

	}

	#endregion

	#region Multiple Choice

	/// <summary>
	/// Multiple Choice. Set of linked pairs of Answers - feedback, feedback
	/// </summary>
	public class Question_MultipleChoice : QuestionBase
	{
		private AnswerFeedbacks _afAnsFeedbacks = new AnswerFeedbacks();
		private AnswerChoices _acAnsChoices = new AnswerChoices();
		private CorrectAnswers _coCorrAns = new CorrectAnswers();

		/// <summary>
		/// Multiple Choice constructor
		/// </summary>
		public Question_MultipleChoice()
		{
			this._Type = QuestionType.MultipleChoise;
			this._TypeString=Question.OTHER_TYPE_STRING;
		}

		/// <summary>
		/// Method that add a new AnswerChoice
		/// </summary>
		/// <param name="sChoiceText">the main answer</param>
		/// <param name="sChoiceFeedback">the answer feedback</param>
		/// <param name="bIsCorrect">indicator that specifies if this is the correct answer</param>
		public void AddAnswerChoice(string sChoiceText, string sChoiceFeedback, bool bIsCorrect)
		{
			// The letter is taken from Count before the add. The feedback line uses Count-1 after
			// the add, so the choice and its feedback share the same letter.
			_acAnsChoices.vAddAnswer(Utilities.Alphabet[_acAnsChoices.Count].ToString(),sChoiceText);
			_afAnsFeedbacks.vAddFeedback(Utilities.Alphabet[_acAnsChoices.Count-1].ToString(),sChoiceFeedback);
			if(bIsCorrect)
			{
				// Clearing first keeps exactly one correct letter. The last choice added with
				// bIsCorrect set wins.
				_coCorrAns.alCorrectAnswers.Clear();
				_coCorrAns.vAddCorrectAnswer(Utilities.Alphabet[_acAnsChoices.Count-1].ToString());
			}
		}
		
		
		internal override void BuildQuestion()
		{
			base.BuildQuestion();
			_question.answerChoises=_acAnsChoices;
			_question.answerFeedbacks=_afAnsFeedbacks;
			_question.correctAnswers=_coCorrAns;
		}
	}

	#endregion
	
	#region Multiple Response

	/// <summary>
	/// Multiple Response (Checkbox). Set of linked pairs of Answers - feedback, feedback
	/// </summary>
	public class Question_MultipleResponse : QuestionBase
	{
		
		private AnswerFeedbacks _afAnsFeedbacks = new AnswerFeedbacks();
		private AnswerChoices _acAnsChoices = new AnswerChoices();
		private CorrectAnswers _coCorrAns = new CorrectAnswers();
		/// <summary>
		/// Multiple Response (Checkbox). Constructor
		/// </summary>
		public Question_MultipleResponse()
		{
			this._Type = QuestionType.MultipleResponse;
			this._TypeString=Question.OTHER_TYPE_STRING;
		}

		/// <summary>
		/// Method that adds a new answer choice
		/// </summary>
		/// <param name="sChoiceText">the main answer</param>
		/// <param name="sChoiceFeedback">the answer feedback</param>
		/// <param name="bIsCorrect">indicator that specifies if this is the correct answer</param>
		public void AddAnswerChoice(string sChoiceText, string sChoiceFeedback, bool bIsCorrect)
		{
			_acAnsChoices.vAddAnswer(Utilities.Alphabet[_acAnsChoices.Count].ToString(),sChoiceText);
			_afAnsFeedbacks.vAddFeedback(Utilities.Alphabet[_acAnsChoices.Count-1].ToString(),sChoiceFeedback);
			if(bIsCorrect)
			{
				// Every flagged choice is kept, so any number of answers can be correct, including
				// none.
				_coCorrAns.vAddCorrectAnswer(Utilities.Alphabet[_acAnsChoices.Count-1].ToString());
			}
		}
		
		
		internal override void BuildQuestion()
		{
			base.BuildQuestion();
			_question.answerChoises=_acAnsChoices;
			_question.answerFeedbacks=_afAnsFeedbacks;
			_question.correctAnswers=_coCorrAns;
		}

		
	}
	#endregion

	#region Paragraph

	/// <summary>
	/// Paragraph question
	/// </summary>
	public class Question_Paragraph : QuestionBase
	{
		/// <summary>
		/// Paragraph. Constructor
		/// </summary>
		public Question_Paragraph()
		{
			this._Type = QuestionType.Paragraph;
			_TypeString=Question.PARAGRAPH_QUESTION_TYPE_STRING;
		}

		internal override void BuildQuestion()
		{
			base.BuildQuestion();
		}
	}

	#endregion
	
	#region Partial Credit

	/// <summary>
	/// Partial Credit. Set of linked Answers - Points
	/// </summary>
	public class Question_PartialCredit :  QuestionBase
	{

		private AnswerChoices _acAnsChoices = new AnswerChoices();
		private CorrectAnswers _caCorrAns = new CorrectAnswers();
		/// <summary>
		/// Partial Credit constructor
		/// </summary>
		public Question_PartialCredit()
		{
			_Type = QuestionType.PartialCredit;
			_TypeString=QuestionConst.PARTIAL_CREDIT_QUESTION_TYPE_STRING;
		}


		/// <summary>
		/// Add an answer choice & point for the choice
		/// </summary>
		/// <param name="sAnswer">anwer choice</param>
		/// <param name="iPoints">points for the choice</param>
		public void AddAnswerChoice(string sAnswer, int iPoints)
		{
			// The choice is stored as "points=text", and the formatter later turns '=' into ';'.
			// Example: (5,"Paris") is stored as "5=Paris" and emitted as "5;Paris". qfFormatOne
			// URL-encodes each side of the '='.
			_acAnsChoices.vAddAnswer(Utilities.Alphabet[_acAnsChoices.Count].ToString(), string.Format("{0}={1}", iPoints, sAnswer));
		}

		/// <summary>
		/// Set the amaximum number of answers that can be chosen
		/// </summary>
		/// <param name="iMaxChoices">Maximum number of selections that can be returned</param>
		public void SetMaximumChoices(int iMaxChoices)
		{
			// The maximum rides in CorrectAnswers as text. The formatter reads only the first
			// entry, so only the first call's value is used.
			_caCorrAns.vAddCorrectAnswer(iMaxChoices.ToString()); // lousy
		}


		internal override void BuildQuestion ()
		{
			base.BuildQuestion();
			_question.answerChoises = _acAnsChoices;
			_question.correctAnswers = _caCorrAns;
		}
	}

	#endregion
	
	#region Section

	/// <summary>
	/// Section, container for questions. 
	/// This is no_id=2 as specified by D2L xml reference. Only one instance of this object is allowed within quiz
	/// </summary>
	public class Question_Section : QuestionBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Question_Section()
		{
			// The formatter emits NID "2" for every section, whatever its question number.
			_Type = QuestionType.Sections;
			_TypeString=Question.OTHER_TYPE_STRING;
		}

		internal override void BuildQuestion()
		{
			base.BuildQuestion ();
		}

		/// <summary>
		/// Adds a question to the question bank
		/// </summary>
		/// <param name="item">question to be added</param>
		public void AddSection(QuestionBase item)
		{
			// Children go into alQuestions. BuildQuestion does not copy them into the Question.
			alQuestions.Add(item);
		}

		/// <summary>
		/// Adds a question to the question bank
		/// </summary>
		/// <param name="item">question to be added</param>
		public void AddQuestion(QuestionBase item)
		{
			// This is the same operation as AddSection.
			AddSection(item);
		}
	}

	#endregion
	
	#region Sequencing

	/// <summary>
	/// Sequencing. Set of Answers
	/// </summary>
	public class Question_Sequencing : QuestionBase
	{
		private ArrayList _lstAnswers= new ArrayList();

		/// <summary>
		/// Sequencing constructor
		/// </summary>
		public Question_Sequencing()
		{
			_Type = QuestionType.Sequencing;
			_TypeString=Question.OTHER_TYPE_STRING;
		}

		internal override void BuildQuestion()
		{
			base.BuildQuestion ();
			// Letters are assigned in the list's order, starting from the current count of answer
			// choices.
			foreach (string sAnswer in _lstAnswers)
			{
				_question.answerChoises.vAddAnswer(Utilities.Alphabet[_question.answerChoises.Count].ToString(),sAnswer);
			}
		}

		/// <summary>
		/// Adds a list of sequenced answers.
		/// </summary>
		/// <param name="lstAnswers">Not enumerated list of all sequenced answers</param>
		public void AddSequencedAnswers(ArrayList lstAnswers)
		{
			// The caller's list is kept by reference, so changes the caller makes before building
			// still appear.
			_lstAnswers = lstAnswers;
		}
	}

	#endregion

}
