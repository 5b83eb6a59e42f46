using System;
using System.Collections;
using System.Text;
using QW_API.Utils;

namespace QW_API
{
	/// <summary>
	/// Summary description for the Formatter
	/// </summary>
	
	

	#region QuestionFeild structure
	/// <summary>
	/// This structure holds information about the question. This struct is not to be
	/// accessed elsewhere
	/// </summary>
	internal struct QuestionField
	{
		/// <summary>
		/// Question NID as describred by xml schema supplied by D2L
		/// </summary>
		public string NID;

		/// <summary>
		/// Type of question
		/// </summary>
		public string Type;

		/// <summary>
		/// Array of question fields
		/// </summary>
		public Hashtable Fields;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="nid"></param>
		/// <param name="type"></param>
		/// <param name="fields"></param>
		public QuestionField(string nid, string type, Hashtable fields)
		{
			NID = nid;
			Type = type;
			Fields = fields;
		}

	
	}
	#endregion

	#region Formatter

	/// <summary>
	/// This formats the question to match the requirements of the xml schema.
	/// </summary>
	internal class Formatter
	{
		/// <summary>
		/// The list that contains all of the formatted questions
		/// </summary>
		public ArrayList outList = new ArrayList();

		
		
		/// <summary>
		/// Current question NID
		/// </summary>
		private string NID = string.Empty;

		/// <summary>
		/// Current question Type
		/// </summary>
		private string Type = string.Empty;

		/// <summary>
		/// Hashtable that holds all of the advanced fields for the current question
		/// </summary>
		private Hashtable Fields = new Hashtable();

		#region Transform double bytes
		/// <summary>
		/// Returns UrlEncoded string
		/// </summary>
		/// <param name="source">The string to be transformed</param>
		/// <returns></returns>
		private string sTransformString(string source)
		{
			// A null input returns null. Spaces become '+', and ';' and '=' become %3b and %3d, so
			// user text cannot collide with the separators used in the output.
			return HttpUtility.UrlEncode(source);
		}
		

		/// <summary>
		/// Returns the transformed string that is splitted by the splitter specified using the splitter. It is basicaly removes the leading and
		/// trailing spaces, and splits in correspondence with the splitter
		/// </summary>
		/// <param name="source">Source string</param>
		/// <param name="splitter">The character used to use as splitter (e.g. if space - will return only one space between the words)
		/// THE RESULTS ARE NO MORE SPACE-SEPARATED. Use comma, semicollon or dot</param>
		/// <returns>The transformed string</returns>
		private string sTransformStringWithSplitter(string source, char splitter)
		{
			StringBuilder _out = new StringBuilder();

			try
			{
				// Split always returns at least one element, so the final append works for any
				// non-null string. A null source throws, the error is logged, and an empty string
				// is returned.
				string[] tempsource = source.Split(splitter);

				// Each piece is trimmed before encoding, so spaces around the splitter are dropped
				// while inner spaces become '+'. Example: "cat = big feline" becomes
				// "cat=big+feline".
				for(int i=0; i<tempsource.Length-1; i++)
				{
					_out.Append(HttpUtility.UrlEncode(tempsource[i].Trim()));
					_out.Append(splitter);
				}
				_out.Append(HttpUtility.UrlEncode(tempsource[tempsource.Length-1].Trim()));
			}
			catch(Exception ex)
			{
				ExceptionLog.vHandleException(ex);
			}
			return _out.ToString();
		}

		#endregion
		
		

		/// <summary>
		/// Populates internal Formatter fields with the information about a question
		/// </summary>
		/// <param name="question">Question to be fed in</param>
		internal void vCompleteOutFields(Question question)
		{
			
			// Fields accumulate in an instance table that qfFormatOne resets after each question.
			// Any exception is logged here and leaves the fields partly filled.
			try
			{
				// Assume that the NID is the same as the type of question (except sections) - XML schema
				NID=question.QuestionNumber.ToString();
				// Each handled type replaces the NID with a fixed value. Types not listed keep the
				// question number and add no fields.
				switch (question.Type)
				{
						#region Sections

					case QuestionType.Sections: 
						Type="SectionNode";
						NID = "2";
						Fields.Add("SectionTitle", question.Title);
						Fields.Add("SectionDuration", "False;;Minutes");
						Fields.Add("QEQPropsRandomize", "false;10");
						Fields.Add("QEQPropsReRandomize", "false");
						
						break;

						#endregion
						


						#region Sequencing

					case QuestionType.Sequencing:

						Type = "QESequencingQuestion";
						NID = "44";

						Fields.Add("QEPropsPoints","10");
						Fields.Add("QEPropsFeedback","true;Correct;Incorrect");
						Fields.Add("QEPropsQuestion",question.QuestionText);
						StringBuilder sb_sqnc = new StringBuilder();
						foreach (DictionaryEntry de in question.answerChoises.slAnswerChoices)
						{
							sb_sqnc.Append(de.Value);
							sb_sqnc.Append(";");
						}
						// This drops the trailing separator. With no answers the builder stays empty
						// and the field is written empty.
						if(sb_sqnc.Length>0 && sb_sqnc[sb_sqnc.Length-1]==';')
							sb_sqnc.Remove(sb_sqnc.Length-1,1);
						Fields.Add("QEPropsSequencing", sb_sqnc.ToString());
                                                
						break;

						#endregion
						

						#region Explanation

					case QuestionType.Explanation:

						Type = "QEExplanationQuestion";
						NID = "50";

						Fields.Add("QEPropsQuestion",question.QuestionText);
                                                
						break;

						#endregion

						#region Partial Credit

					case QuestionType.PartialCredit:

						Type = "QEPartialCreditQuestion";
						NID = "48";
                       
						Fields.Add("QEPropsQuestion",question.QuestionText);
						// The maximum comes from the first stored entry, as a string. With no
						// entry, the string "1" is stored instead.
						if (question.correctAnswers.Count > 0)
							Fields.Add("QEPropsMaxAnswers", question.correctAnswers.alCorrectAnswers[0]);
						else
							Fields.Add("QEPropsMaxAnswers", "1"); //basically of the first one
                        
						StringBuilder sb_pcrd =new StringBuilder();
						// The bool is appended as "False". Example: "5=Paris" and "0=Rome" give
						// "False;5;Paris;;0;Rome" once the trailing ';' is removed.
						sb_pcrd.Append(false);
						foreach (DictionaryEntry de in question.answerChoises.slAnswerChoices)
						{
							sb_pcrd.Append(";" + ((string)de.Value).Replace('=',';') + ";");
						}
						if(sb_pcrd[sb_pcrd.Length-1]==';')
							sb_pcrd.Remove(sb_pcrd.Length-1,1);

						Fields.Add("QEPropsPartialCredit", sb_pcrd.ToString());
						Fields.Add("QEPropsFeedback","True;Correct;Incorrect");
                                                
						break;

						#endregion


						#region Matching

					case QuestionType.Matching:
						Type = "QEMatchingQuestion";
						NID = "43";
						Fields.Add("QEPropsPoints","10");
						Fields.Add("QEPropsFeedback","True;Correct;Incorrect");
						Fields.Add("QEPropsQuestion",question.QuestionText);
						StringBuilder sb_mtch = new StringBuilder();
						foreach (DictionaryEntry de in question.answerChoises.slAnswerChoices)
						{
							// Example: "cat=feline" contributes "cat;feline;".
							sb_mtch.Append(((string)de.Value).Replace('=',';') + ";");
						}
						if(sb_mtch.Length>0 && sb_mtch[sb_mtch.Length-1]==';')
							sb_mtch.Remove(sb_mtch.Length-1,1);

						Fields.Add("QEPropsMatching", sb_mtch.ToString());
                                                
						break;

						#endregion
                       
						#region Multiple Choice

					case QuestionType.MultipleChoise:
						Type = "QEMultipleChoiceQuestion";
						NID = "45";
						Fields.Add("QEPropsPoints","10");
						Fields.Add("QEPropsFeedback","True;Correct;Incorrect");
						Fields.Add("QEPropsQuestion",question.QuestionText);
						StringBuilder sb_mch = new StringBuilder();
						// The leading flag says whether any feedback exists. Each choice then adds
						// "isCorrect;text;feedback;". Example: a correct choice "Red" with
						// feedback "Yes" gives "True;True;Red;Yes".
						if (question.answerFeedbacks.Count != 0)
							sb_mch.Append("True;");
						else
							sb_mch.Append("False;");
                        
						foreach (DictionaryEntry de in question.answerChoises.slAnswerChoices)
						{
							string feedback = string.Empty;
							if (question.answerFeedbacks.htAnswerFeedbacks.ContainsKey(de.Key))
								feedback=(string)question.answerFeedbacks.htAnswerFeedbacks[de.Key];
							// Choice keys are letters and are matched against the letters in
							// correctAnswers. A choice with no feedback gets an empty feedback
							// slot.
							if (question.correctAnswers.alCorrectAnswers.Contains(de.Key))
								sb_mch.Append("True;" + de.Value + ";" + feedback +";");
							else
								sb_mch.Append("False;" + de.Value + ";" + feedback +";");

						}
						if(sb_mch[sb_mch.Length-1]==';')
							sb_mch.Remove(sb_mch.Length-1,1);

						Fields.Add("QEPropsMultipleChoice", sb_mch.ToString());
                                                
						break;

						#endregion

						#region Multiple Response (Checkbox)
					case QuestionType.MultipleResponse:
						Type = "QEMultipleResponseQuestion";
						NID = "46";
						Fields.Add("QEPropsPoints","10");
						Fields.Add("QEPropsFeedback","True;Correct;Incorrect");
						Fields.Add("QEPropsQuestion",question.QuestionText);
						StringBuilder sb_resp = new StringBuilder();
						if (question.answerFeedbacks.Count != 0)
							sb_resp.Append("True;");
						else
							sb_resp.Append("False;");
                        
						foreach (DictionaryEntry de in question.answerChoises.slAnswerChoices)
						{
							string feedback = string.Empty;
							if (question.answerFeedbacks.htAnswerFeedbacks.ContainsKey(de.Key))
								feedback=(string)question.answerFeedbacks.htAnswerFeedbacks[de.Key];
							if (question.correctAnswers.alCorrectAnswers.Contains(de.Key))
								sb_resp.Append("True;" + de.Value + ";" + feedback +";");
							else
								sb_resp.Append("False;" + de.Value + ";" + feedback +";");

						}
						if(sb_resp[sb_resp.Length-1]==';')
							sb_resp.Remove(sb_resp.Length-1,1);

						Fields.Add("QEPropsMultipleResponse", sb_resp.ToString());
                                                
						break;

						#endregion
                        
						#region Paragraph

					case QuestionType.Paragraph:
						Type = "QEEssayQuestion";
						NID = "49";
						Fields.Add("QEPropsLines","8");
						Fields.Add("QEPropsQuestion",question.QuestionText);
                        
						break;

						#endregion
						
						#region Fill in the blanks

					case QuestionType.ShortAnswer:
						Type = "QEFIBQuestion";
						NID = "42";
						Fields.Add("QEPropsPoints","10");
						Fields.Add("QEPropsFeedback","True;Correct;Incorrect");
						Fields.Add("QEPropsQuestion",question.QuestionText);
						StringBuilder sb_blnk = new StringBuilder();
						foreach (DictionaryEntry de in question.answerChoises.slAnswerChoices)
						{
							sb_blnk.Append(de.Value+";");
						}
						if(sb_blnk.Length>0 && sb_blnk[sb_blnk.Length-1]==';')
							sb_blnk.Remove(sb_blnk.Length-1,1);

						Fields.Add("QEPropsAcceptableAnswers", sb_blnk.ToString());
						break;

						#endregion

						#region True\False

					case QuestionType.TrueFalse:
						Type = "QETrueFalseQuestion";
						NID = "47";
						Fields.Add("QEPropsPoints","10");
						Fields.Add("QEPropsFeedback","True;Correct;Incorrect");
						Fields.Add("QEPropsQuestion",question.QuestionText);
						StringBuilder sb_trfl = new StringBuilder();
						if (question.answerFeedbacks.Count != 0)
							sb_trfl.Append("True;");
						else
							sb_trfl.Append("False;");
                        
						foreach (DictionaryEntry de in question.answerChoises.slAnswerChoices)
						{
							string feedback = string.Empty;
							if (question.answerFeedbacks.htAnswerFeedbacks.ContainsKey(de.Key))
								feedback = (string)question.answerFeedbacks.htAnswerFeedbacks[de.Key];

							// The choice text is compared literally with "True" or "False". The
							// correct answer may be given as a letter or as a word. The
							// non-short-circuit '&' gives the same result as '&&' here.
							if((((string)de.Value == "True") & 
								(question.correctAnswers.alCorrectAnswers.Contains("t") || 
								question.correctAnswers.alCorrectAnswers.Contains("true") ||
								question.correctAnswers.alCorrectAnswers.Contains("True") ||
								question.correctAnswers.alCorrectAnswers.Contains("a")))
								||
								(((string)de.Value == "False") &
								(question.correctAnswers.alCorrectAnswers.Contains("f") ||
								question.correctAnswers.alCorrectAnswers.Contains("false") ||
								question.correctAnswers.alCorrectAnswers.Contains("False") ||
								question.correctAnswers.alCorrectAnswers.Contains("b"))))
								
								sb_trfl.Append("True;" + de.Value + ";" + feedback +";");
							else
								sb_trfl.Append("False;" + de.Value + ";" + feedback +";");
						}
						if(sb_trfl[sb_trfl.Length-1]==';')
							sb_trfl.Remove(sb_trfl.Length-1,1);

						Fields.Add("QEPropsTrueFalse", sb_trfl.ToString());
                        
						break;

						#endregion
                        
				}

			}
			catch(Exception ex)
			{
				ExceptionLog.vHandleException(ex);
			}
		}

		/// <summary>
		/// Formats a single question off the question base
		/// </summary>
		/// <param name="qb">Question base</param>
		/// <returns></returns>
		public QuestionField qfFormatOne(QuestionBase qb)
		{
			// If an exception occurs, this default struct is returned, with null NID, Type and
			// Fields.
			QuestionField qf = new QuestionField();
			try
			{
				Question question = qb.GetQuestion();
				// Text is encoded before formatting, so the ';' separators added later stay
				// unambiguous.
				question.QuestionText = sTransformString(question.QuestionText);
				question.QuestionFeedback = sTransformString(question.QuestionFeedback);

				Hashtable htAnswerChoices = new Hashtable();
				// Matching and partial-credit values are encoded per side, keeping the '=' that the
				// formatter still looks for. All other values are encoded whole.
				foreach(DictionaryEntry de in question.answerChoises.slAnswerChoices)
					if(question.TypeString != Question.MATCHING_QUESTION_TYPE_STRING &&
						question.TypeString != QuestionConst.PARTIAL_CREDIT_QUESTION_TYPE_STRING)
						htAnswerChoices.Add(de.Key,sTransformString((string)de.Value));
					else
						htAnswerChoices.Add(de.Key,sTransformStringWithSplitter((string)de.Value,'='));
				// The encoded tables go into new objects on the question, so the component's own
				// raw tables are left as they were for the next save.
				question.answerChoises = new AnswerChoices();
				question.answerChoises.vAddAllAnswers(htAnswerChoices);

				
				Hashtable htAnswerFeedbacks = new Hashtable();
				foreach(DictionaryEntry de in question.answerFeedbacks.htAnswerFeedbacks)
					htAnswerFeedbacks.Add(de.Key,sTransformString((string)de.Value));
				question.answerFeedbacks = new AnswerFeedbacks();
				question.answerFeedbacks.vAddAllFeedbacks(htAnswerFeedbacks);

				vCompleteOutFields(question);
				qf = new QuestionField(NID, Type, Fields);
				
				// The state is reset so the next question starts empty. The returned struct keeps
				// the previous Fields table.
				NID = string.Empty;
				Type = string.Empty;
				Fields = new Hashtable();

			}
			catch(Exception ex)
			{
				ExceptionLog.vHandleException(ex);
			}
			return qf;
		}
	}
	#endregion
}
