using System;
using System.Reflection;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;

namespace QW_API
{
	/// <summary>
	/// Create an xml file which is specific to the QuestionWriter and QEO (Quiz and
    /// Exam Online)
	/// </summary>
	internal class XmlFileWriter
	{
		private string _resultFilePath;
		private string _nodeGuid;
        private int _nodeNum = 0;
		private XmlDocument _doc;
		private XmlElement  nodesQuestionsList; 
		private ArrayList _properties;
		
		/// <summary>
		/// Errors during construction are only logged, so the object can exist with no document
		/// loaded, and later calls then fail on their own.
		/// </summary>
		public XmlFileWriter(string resultFilePath, ArrayList properties)
		{
			try
			{
				_resultFilePath = resultFilePath;
				_properties = properties;
				_nodeGuid = GenerateNodeGuid();

				string patternText = GetPatternText();
				
				// load the pattern into a new document
				_doc = new XmlDocument();
				_doc.LoadXml(patternText);

				WriteNodeGuidToXml(_nodeGuid);
				CreateHeaderDate();
			}
			catch(Exception e)
			{
				ExceptionLog.vHandleException(e);
			}
		}
		
		
		private void WriteNodeGuidToXml(string value)
		{
			// The template must contain Root/Settings/UniqueID and Root/Settings/NextID; a missing
			// element makes these indexers return null and the assignment throw.
			_doc["Root"]["Settings"]["UniqueID"].InnerText = value;
		}
		
		private void WriteNextNodeIdToXml(string value)
		{
			_doc["Root"]["Settings"]["NextID"].InnerText = value;
		}
		/// <summary>
		/// Adds a question to the xml file. Takes a xml location if it is going
        /// into a section, a string with the questions Type and NID (NID is being 
        /// phased out as an identifier) and a hashtable with the questions fields.
        /// </summary>
		/// <param name="xNodeLocation">XmlElement node location where to add question. If null location, adds it to the root.</param>
		/// <param name="questionType">The type of the question.</param>
		/// <param name="nid">The NID of the question.</param>
		/// <param name="fields">The Hashtable with the field names and values.</param>
		/// <returns>
		/// Returns a XmlElement pointer that points to the node that the question
		/// was added to. This is so the next question can be added to that node
		/// if required or to see if it is a 'Section' node. If it is a section
		/// node, it returns a pointer to the 'Nodes' subnode, but only for 
		/// that purpose, not as a means to identify the Node its self
		/// </returns>
		public XmlElement AddQuestion(XmlElement xNodeLocation, string questionType, string nid, Hashtable fields) 
		{
			XmlElement xNode = _doc.CreateElement("Node");
			
			try
			{
				// Ids are the shared random prefix plus a running number, e.g. "12345678-2" after
				// the assessment node took "-1"; the pre-increment keeps every node unique within
				// one file.
				xNode.SetAttribute("id", _nodeGuid + "-" + ++_nodeNum);
				xNode.SetAttribute("NID",  nid);
				xNode.SetAttribute("Type", questionType);

				// Add question to head
				if(xNodeLocation != null)
					xNodeLocation.AppendChild(xNode);
				else nodesQuestionsList.AppendChild(xNode);
				
				// add nodes tag
				XmlElement nodesNode = _doc.CreateElement("Nodes");
				xNode.AppendChild(nodesNode);
					
				// Field Buildup
				XmlElement fieldBuildup = _doc.CreateElement("Properties");
				xNode.AppendChild(fieldBuildup);

                foreach (DictionaryEntry de in fields)
                {
                    XmlElement xePropNode = _doc.CreateElement("Property");
                    xePropNode.SetAttribute("Name", (string)de.Key);
                    xePropNode.SetAttribute("value", (string)de.Value);
                    fieldBuildup.AppendChild(xePropNode);
                }
				
				// NextID is kept one past the last number used, so the file records the next free
				// id after every addition.
				WriteNextNodeIdToXml((_nodeNum + 1).ToString());
				

				// Sections return their Nodes child so children nest inside them; every other type
				// returns null.
				if(questionType == "SectionNode")
					return nodesNode;

			}
			catch(Exception e)
			{
				ExceptionLog.vHandleException(e);
			}
			return null;
		}
		
        /// <summary>
        /// writes the xml properties to file. 
        /// </summary>
        /// <returns>Returns if the operation was successful or not</returns>
		public bool Save()
		{
			try
			{
				// Save overwrites an existing file, and any failure is turned into false without
				// being logged.
				_doc.Save(_resultFilePath);
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		private void CreateHeaderDate()
		{	
			try
			{
				// TAG <Node id="89481248" Type="ExternalReference" Name="Style">
				// NODE Style
				XmlElement rootNode = _doc.CreateElement("Node");
				// The style node takes the bare prefix with no number, so it never clashes with
				// the numbered nodes below it.
				rootNode.SetAttribute("id", _nodeGuid);
				rootNode.SetAttribute("Name", "Style");
				rootNode.SetAttribute("Type", "ExternalReference");
				
				_doc["Root"]["Structure"].AppendChild(rootNode);
				
				// TAG <Nodes>
				XmlElement nodeNode = _doc.CreateElement("Nodes");
				rootNode.AppendChild(nodeNode);
							
				// TAG <Node id="89481248-1" Type="AssessmentNode" NID="1">
				XmlElement assessmentNode = _doc.CreateElement("Node");
				// This uses number 1, so questions start at "-2" and their ids run one ahead of
				// their position in the quiz.
				assessmentNode.SetAttribute("id", _nodeGuid + "-" + ++_nodeNum);
				assessmentNode.SetAttribute("Type", "AssessmentNode");
				assessmentNode.SetAttribute("NID", _nodeNum.ToString());
				
				nodeNode.AppendChild(assessmentNode);		

				// TAG <Nodes> <- for adding the questions in later methods
				nodesQuestionsList = _doc.CreateElement("Nodes");
				assessmentNode.AppendChild(nodesQuestionsList);

				// TAG <Properties>
				XmlElement headProperties = _doc.CreateElement("Properties");
				assessmentNode.AppendChild(headProperties);

				CreateHeaderProperties(headProperties);
					
			}
			catch(Exception e)
			{
				ExceptionLog.vHandleException(e);
			}
		}
		
		private string GenerateNodeGuid()
		{
			StringBuilder sb = new StringBuilder();
			// Next(0, 9) leaves out its upper bound, so each of the eight characters is a digit
			// from 0 to 8.
			Random rand = new Random();
			for (int i = 0; i < 8; i++) 
				sb.Append(rand.Next(0, 9).ToString());
				
			return sb.ToString();
		}

		private string GetPatternText()
		{
			try
			{
				
				string patternFilePath = "pattern.xml";
				
				// The embedded resource name is the default namespace plus the file name; renaming
				// either makes the stream null and loading throws.
				Stream patternStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("QW_API." + patternFilePath ); 

				byte[] bytes = new byte[patternStream.Length];

				if(patternStream.CanRead)
				{
					int iToRead = (int) patternStream.Length; 
					int iOffSet = 0; 
					while (iToRead > 0)            
					{                
						// Read can return fewer bytes than asked, so it loops until the whole
						// length is read or the stream ends.
						int iRead = patternStream.Read(bytes , iOffSet, iToRead);                
						if (iRead == 0)                   
						{                                               
							break;                     
						}       
						iOffSet += iRead;                     
						iToRead -= iRead;                
					}     

					patternStream.Close();	
				}
					
					// Decoded as ASCII, so any non-ASCII byte in the template becomes a question
					// mark.
					return System.Text.Encoding.ASCII.GetString(bytes);		
			}
			catch(Exception e)
			{
				ExceptionLog.vHandleException(e);
			}
			// An empty string makes LoadXml throw in the constructor, which is then logged.
			return "";
		}
		
		
		private void CreateHeaderProperties(XmlElement head)
		{
			try
			{
				// Reads key and value pairs, which needs the list to have an even count.
				for (int i = 0; i < _properties.Count; i+=2) 
				{
					XmlElement headProperty = _doc.CreateElement("Property");
					headProperty.SetAttribute("Name",(string)_properties[i]);
					headProperty.SetAttribute("value",(string)_properties[i+1]);
					head.AppendChild(headProperty);
				}
			}
			catch(Exception e)
			{
				ExceptionLog.vHandleException(e);
			}
		}
		
	}
}
