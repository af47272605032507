using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AcadInterml = Autodesk.AutoCAD.Interop;
using AcadInter = Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;


namespace DaldaLia.ApplicationServices
{
    public class CommandLinePrompts
    {
        [Flags]
        public enum BitsFlags
        {
            NoNull = 1,
            NoZero = 2,
            NoNeg = 4,
            NoLim = 8,
            Dash = 32,
            Only2d = 64,
            AllowAll = 256 + 32 + 8,
        }

        [Flags]
        public enum PromptResult
        {
            None = -1,
            Cancelled = 0,
            OK = 1,
            KeyWord = 2,
        }


        #region private data
        private AcadInterml.AcadUtility utils =
          ((AcadInterml.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication).ActiveDocument.Utility;

        private bool fUseKeyWordList = false;
        private bool fUseKeyWordDef = false;
        private bool fDoPromptKeyWord = false;
        private bool fDoPromptKeyWordDef = false;
        private bool fUseUserInput = false;

        private BitsFlags fBits = BitsFlags.AllowAll;

        private string[] fSplitKwords;
        private string fKeyWordList = "";
        private string fKeyWordDefault = "";
        private string fPromptString = "";
        private string fPromptSuffix = ": ";  // Title: <Default>:
        private bool fKeyWordListIsSet = false;
        private bool fKeyWordDefIsSet = false;
        private PromptResult fPromptResult = PromptResult.None;
        private bool fIsKeyWord = false;
        private string fKeyWord = "";
        private bool fUtilsIsGetKeyword = false;
        #endregion


        #region Constructor
        public CommandLinePrompts()
        {

        }
        #endregion

        /// <summary>
        /// Initializes user data after all required parameters have been set. 
        /// </summary>
        /// <returns>True if user input is initialized</returns>
        public bool InitializeUserInput()
        {
            if (fKeyWordListIsSet)  // no point if it isn't set
            {
                try
                {
                    this.utils.InitializeUserInput((int)fBits, fKeyWordList);
                    this.fPromptString =
                        (fDoPromptKeyWord ? KeyWordListPrompt() : "") +  // has a leading blank
                        (fDoPromptKeyWordDef ? " <" + fKeyWordDefault + ">" : "");  // this works as long as fKeyWordDefault is set
                    this.fUseUserInput = true;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    this.fUseUserInput = false;
                }
            }
            else
            {
                this.fUseUserInput = false;
            }

            return this.fUseUserInput;
        }

        #region Properties
        public BitsFlags Bits
        {
            get { return fBits; }
            set { fBits = value; }
        }

        public string KeyWordList
        {
            set
            {
                fKeyWordList = value;

                if (fKeyWordList == string.Empty)
                    fKeyWordListIsSet = false;
                else
                {
                    char[] space = new char[] { ' ' };
                    this.fSplitKwords = this.fKeyWordList.Split(space);
                    fKeyWordListIsSet = true;
                }
            }
        }

        public bool UseKeyWordList
        {
            get { return fUseKeyWordList; }
            set
            {
                fUseKeyWordList = value;
            }
        }

        public bool DoPromptKeyWord
        {
            get { return fDoPromptKeyWord; }
            set
            {
                fDoPromptKeyWord = value;
            }
        }

        public string KeyWordDefault
        {
            get { return fKeyWordDefault; }
            set
            {
                fKeyWordDefault = value;

                if (fKeyWordDefault == string.Empty)
                    fKeyWordDefIsSet = false;
                else
                    fKeyWordDefIsSet = true;

            }
        }

        public bool UseKeyWordDefault
        {
            get { return fUseKeyWordDef; }
            set { fUseKeyWordDef = value; }
        }

        public bool DoPromptKeyWordDefault
        {
            get { return fDoPromptKeyWordDef; }
            set { fDoPromptKeyWordDef = value; }
        }

        public string KeyWord
        {
            get
            {
                if (fIsKeyWord)
                    return fKeyWord;

                return string.Empty;
            }
        }

        public string PromptSuffix
        {
            get { return fPromptSuffix; }
            set { fPromptSuffix = value; }
        }
        #endregion

        #region  Class Methods

        /// <summary>
        /// Writes the text to the host's command line as it is given.
        /// </summary>
        public static void Message(string Text)
        {
            Autodesk.AutoCAD.ApplicationServices.CommandLinePrompts.Message(Text);
        }

        /// <summary>
        /// Matches the user input with the keyword list and only sets fIsKeyWord.
        /// Doesn't set ResultCode - KeyWord.  This job is left to a specific call
        /// such as GetPoint
        /// Note: this routine assumes that the key word searched by a call to GetKeyWord
        /// is always activated.
        /// </summary>
        private void GetKeyWord()
        {
            this.fPromptResult = PromptResult.None;

            if (fUseUserInput)
                if (fUseKeyWordList)
                {
                    this.KeyWordMatch();

                    // you can do a Get::
                    // point, distance, real or integer request.
                    // In responding to the prompt, the user can
                    // enter a keyword instead of the requested
                    // data type.

                    // hence some of the calls need to get back something other than
                    // the data type.
                    if (this.fIsKeyWord)
                        this.fPromptResult = PromptResult.KeyWord;

                }

            this.fUtilsIsGetKeyword = false;
        }

        private void KeyWordMatch()
        {
            int numKeyWords = this.fSplitKwords.Length;
            string userInput;

            if (!fUtilsIsGetKeyword)
                userInput = this.utils.GetInput();
            else
                userInput = fKeyWord;

            this.fIsKeyWord = false;

            if (fKeyWordDefIsSet && userInput == string.Empty)
            {
                // Key word result is the Keyword Default
                this.fKeyWord = fKeyWordDefault;
                this.fIsKeyWord = true;
                return;
            }

            const bool ignoreCase = true;

            for (int i = 0; i < numKeyWords; ++i)
            {
                int result = string.Compare(fSplitKwords[i], userInput, ignoreCase);

                if (result == 0)
                {
                    fKeyWord = fSplitKwords[i];
                    fIsKeyWord = true;
                    return;
                }
            }
        }

        private string KeyWordListPrompt()
        {
            string prompt;
            int numKeyWords = this.fSplitKwords.Length;

            prompt = " [";
            for (int i = 0; i < numKeyWords; ++i)
            {
                if (i != 0)
                    prompt += "/";

                prompt += this.fSplitKwords[i];
            }
            prompt += "]";

            return prompt;
        }

        /// <summary>
        /// 
        /// GetPoint:	gathers point input from the user.
        /// 
        /// Method Return:
        ///			1	OK - data fine - OUT variable is valid
        ///			2	Keyword received - data is invalid
        ///			0	Cancelled
        /// 
        ///			Also sets KeyWord to the matched keyword
        /// 
        /// KeyWords are only looked for if the utility method Initialize User Input
        /// has been called after the fields have been set.
        /// 
        /// </summary>
        public PromptResult GetPoint(string Prompt, out Autodesk.AutoCAD.Geometry.Point3d point3d)
        {
            double[] p;

            try
            {
                p = (double[])this.utils.GetPoint(System.Reflection.Missing.Value, Prompt + this.fPromptString + this.fPromptSuffix);
                point3d = new Autodesk.AutoCAD.Geometry.Point3d(p[0], p[1], p[2]);
                this.fPromptResult = PromptResult.OK;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                point3d = new Autodesk.AutoCAD.Geometry.Point3d();

                if (e.ErrorCode == -2145320928)
                {
                    this.GetKeyWord();
                    return this.fPromptResult;
                }

                this.fPromptResult = PromptResult.Cancelled;
            }

            return this.fPromptResult;
        }


        /// <summary>
        /// 
        /// GetPoint:	receives input from the user.
        /// 
        /// Method Return:
        ///			1	OK - data fine - OUT variable is valid
        ///			2	Keyword received - data is invalid
        ///			0	Cancelled
        /// 
        ///			Also sets KeyWord to the matched keyword
        /// 
        /// GetPoint with Rubber-band from passed Geometry.Point3d
        /// set between:
        /// point to parent point (autocad line command) and a line is drawn 
        /// 
        /// KeyWords are only looked for if the utility method Initialize User Input
        /// has been called after the fields have been set.
        /// 
        /// </summary>
        public PromptResult GetPoint(
            Autodesk.AutoCAD.Geometry.Point3d Point,
            string Prompt,
            out Autodesk.AutoCAD.Geometry.Point3d point3d)
        {
            double[] doublePoint;
            double[] p;

            try
            {
                doublePoint = new double[3] { Point.X, Point.Y, Point.Z };

                p = (double[])this.utils.GetPoint(doublePoint, Prompt + this.fPromptString + this.fPromptSuffix);
                point3d = new Autodesk.AutoCAD.Geometry.Point3d(p[0], p[1], p[2]);
                this.fPromptResult = PromptResult.OK;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                point3d = new Autodesk.AutoCAD.Geometry.Point3d();

                if (e.ErrorCode == -2145320928)
                {
                    this.GetKeyWord();
                    return this.fPromptResult;
                }
                else
                {
                    this.fPromptResult = PromptResult.Cancelled;
                }
            }

            return this.fPromptResult;
        }

        public PromptResult GetEntity(out ObjectId objectID, out Point3d point3d, string Prompt)
        {
            AcadInter.AcadEntity acadEntity;
            object pickedObject;
            object pickedPoint;
            double[] pickedPointArray;

            try
            {
                this.utils.GetEntity(out pickedObject, out pickedPoint, Prompt + fPromptString + this.fPromptSuffix);  // pass prompting to here

                acadEntity = (AcadInter.AcadEntity)(pickedObject);
                objectID = new ObjectId();
                objectID.OldId = acadEntity.ObjectID;

                pickedPointArray = (double[])pickedPoint;
                point3d = new Point3d(pickedPointArray[0], pickedPointArray[1], pickedPointArray[2]);


                this.fPromptResult = PromptResult.OK;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                objectID = ObjectId.Null;
                point3d = new Point3d();

                if (e.ErrorCode == -2145320928)
                {
                    this.GetKeyWord();
                    return this.fPromptResult;
                }
                else
                    this.fPromptResult = PromptResult.Cancelled;
            }

            return this.fPromptResult;
        }


        /// <summary>
        /// 
        /// GetDistance:	gathers distance input from the user.
        /// 
        /// Method Return:
        ///			1	OK - data fine - ref variable is valid
        ///			2	Keyword received - data is invalid
        ///			0	Cancelled
        /// 
        ///			Also sets KeyWord to the matched keyword
        /// 
        /// KeyWords are only looked for if the utility method Initialize User Input
        /// has been called after the fields have been set.
        /// 
        /// </summary>
        public PromptResult GetDistance(string Prompt, ref double Distance)
        {
            try
            {
                Distance = (double)this.utils.GetDistance(System.Reflection.Missing.Value, Prompt + fPromptString + this.fPromptSuffix);
                this.fPromptResult = PromptResult.OK;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                if (e.ErrorCode == -2145320928)
                {
                    this.GetKeyWord();
                    return this.fPromptResult;
                }
                else
                    this.fPromptResult = PromptResult.Cancelled;
            }

            return this.fPromptResult;
        }

        /// <summary>
        /// 
        /// GetDistance:	gathers distance input from the user.
        /// 
        /// Method Return:
        ///			1	OK - data fine - ref variable is valid
        ///			2	Keyword received - data is invalid
        ///			0	Cancelled
        /// 
        ///			Also sets KeyWord to the matched keyword
        /// 
        /// KeyWords are only looked for if the utility method Initialize User Input
        /// has been called after the fields have been set.
        /// 
        /// </summary>
        public PromptResult GetDistance(
            Autodesk.AutoCAD.Geometry.Point3d Point,
            string Prompt,
            ref double Distance)
        {
            double[] doublePoint;

            try
            {
                doublePoint = new double[3] { Point.X, Point.Y, Point.Z };

                Distance = (double)this.utils.GetDistance(doublePoint, Prompt + this.fPromptString + this.fPromptSuffix);
                this.fPromptResult = PromptResult.OK;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                if (e.ErrorCode == -2145320928)
                {
                    this.GetKeyWord();
                    return this.fPromptResult;
                }
                else
                    this.fPromptResult = PromptResult.Cancelled;
            }

            return this.fPromptResult;
        }

        /// <summary>
        /// 
        /// GetInteger:	gathers integer input from the user.
        /// 
        /// Method Return:
        ///			1	OK - data fine - ref variable is valid
        ///			2	Keyword received - data is invalid
        ///			0	Cancelled
        /// 
        ///			Also sets KeyWord to the matched keyword
        /// 
        /// KeyWords are only looked for if the utility method Initialize User Input
        /// has been called after the fields have been set.
        /// 
        /// </summary>
        public PromptResult GetInteger(string Prompt, ref int Value)
        {
            try
            {
                Value = this.utils.GetInteger(Prompt + this.fPromptString + fPromptSuffix);
                this.fPromptResult = PromptResult.OK;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                if (e.ErrorCode == -2145320928)
                {
                    this.GetKeyWord();
                    return this.fPromptResult;
                }
                else
                    this.fPromptResult = PromptResult.Cancelled;
            }

            return this.fPromptResult;
        }

        /// <summary>
        /// 
        /// GetDouble:	gathers double input from the user.
        /// 
        /// Method Return:
        ///			1	OK - data fine - ref variable is valid
        ///			2	Keyword received - data is invalid
        ///			0	Cancelled
        /// 
        ///			Also sets KeyWord to the matched keyword
        /// 
        /// KeyWords are only looked for if the utility method Initialize User Input
        /// has been called after the fields have been set.
        /// 
        /// </summary>
        public PromptResult GetDouble(string Prompt, ref double Value)
        {
            try
            {
                Value = this.utils.GetReal(Prompt + this.fPromptString + this.fPromptSuffix);
                this.fPromptResult = PromptResult.OK;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                if (e.ErrorCode == -2145320928)
                {
                    this.GetKeyWord();
                    return this.fPromptResult;
                }
                else
                    this.fPromptResult = PromptResult.Cancelled;
            }

            return this.fPromptResult;
        }


        /// <summary>
        /// 
        /// GetKeyWord:	gathers keyword input from the user.
        /// 
        /// Method Return:
        ///			2	keyword matched - (ref variable Keyword is valid)
        ///			-1	no keyword matched
        ///			0	Cancelled
        /// 
        /// KeyWords are only looked for if the utility method Initialize User Input
        /// has been called after the fields have been set.
        /// 
        /// </summary>
        public PromptResult GetKeyword(string Prompt, ref string Keyword)
        {
            try
            {
                this.fKeyWord = this.utils.GetKeyword(Prompt + this.fPromptString + this.fPromptSuffix);

                this.fUtilsIsGetKeyword = true;
                this.GetKeyWord();
                Keyword = this.fKeyWord;

                return this.fPromptResult;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                if (e.ErrorCode == -2145320928)
                {
                    this.fUtilsIsGetKeyword = true;
                    this.GetKeyWord();

                    return this.fPromptResult;
                }
                else
                    return this.fPromptResult = PromptResult.Cancelled;
            }
        }

        /// <summary>
        /// 
        /// GetString:	gathers string input from the user.
        /// 
        /// Method Return:
        ///			1	OK (Result available)
        ///			-1	Keyword entered - Result is null
        ///			0	Cancelled - Result is null
        /// 
        /// </summary>
        public PromptResult GetString(string Prompt, out string Result)
        {
            try
            {
                Result = this.utils.GetString(0, Prompt + this.fPromptString + this.fPromptSuffix);
                this.fPromptResult = PromptResult.OK;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Result = null;
                if (e.ErrorCode == -2145320928)
                {
                    this.fPromptResult = PromptResult.None;
                    return this.fPromptResult;
                }
                else
                    this.fPromptResult = PromptResult.Cancelled;
            }

            return this.fPromptResult;
        }

        #endregion
    }
}
