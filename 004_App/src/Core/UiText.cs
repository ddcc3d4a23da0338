/*
 * Holds the English interface text as public constants: credit headings, activation and
 * license-transfer messages, menu and button labels, game hints, game and category titles, and
 * sensor and dialog messages. Because each entry is const, the compiler copies its value into
 * every place that reads it, so an edited value reaches code in other assemblies only after they
 * are rebuilt. Only the three entries whose names end in Format contain a {0} placeholder for
 * string.Format; the rest are shown as they stand. Several names carry identical text, and editing
 * one leaves its twin unchanged.
 */
namespace Core
{
	public static class UiText
	{
		#region Fields
		/// <summary>
		/// Credit headings, in alphabetical order of their text from Content design to Technology
		/// Lead.
		/// </summary>
		public const string ContentDesign = "Content design";
		public const string DeveloperAndPublisher = "Developer and publisher";
		public const string GraphicArtists = "Graphic artists";
		public const string Producer = "Producer";
		public const string Programmers = "Programmers";
		public const string SpecialThanks = "Special thanks";
		public const string TechnologyLead = "Technology Lead";
		/// <summary>
		/// Activation screen: the button label comes first, and every error message in the group,
		/// from ErrorKeyInUse to ErrorClockSettings, starts with the same "Error: " prefix.
		/// </summary>
		public const string Activate = "Activate";
		public const string ErrorKeyInUse = "Error: This key is already used on another computer.";
		public const string CopyAndOpenSite = "Copy and open site";
		public const string ErrorLicenseExpired = "Error: License is expired.";
		public const string ErrorInvalidKey = "Error: Invalid key provided.";
		public const string ErrorNoInternet = "Error: No Internet connection.";
		/// <summary>
		/// This instruction and the paste instruction after it describe a manual two-step path:
		/// copy a code and open a site, then paste back the code the site returns.
		/// </summary>
		public const string CopyCodeInstructions = "Zalronix cannot activate automatically. Press the button below to copy this code and open the activation site.";
		public const string PasteCodeInstructions = "Paste the code you get from the site into the box below and press the button.";
		public const string ErrorServerUnavailable = "Error: Licensing server cannot serve your request.";
		public const string Working = "Working";
		public const string EnterKeyInstructions = "Please, fill in your Activation key in the field below and press Activate button";
		public const string ErrorSecureConnection = "Error: Cannot create secure connection";
		/// <summary>
		/// Its {0} takes the only argument: string.Format with one value yields the fixed title, a
		/// space, then that value, while a call with no argument throws FormatException.
		/// </summary>
		public const string ActivateTitleFormat = "Activate Zalronix {0}";
		public const string ErrorClockSettings = "Error: Fix your computer's date and time settings.";
		/// <summary>
		/// Names of number ranges; BigNumbers and BigNumbersCategory hold the same text, and
		/// NumbersTo100 matches NumbersTo100Category.
		/// </summary>
		public const string BigNumbers = "Big Numbers";
		public const string Extras = "Extras";
		public const string NumbersTo100 = "Numbers to 100";
		public const string NumbersTo1000 = "Numbers to 1,000";
		public const string NumbersTo20 = "Numbers to 20";
		/// <summary>
		/// Short imperative hints, none ending in punctuation; PutHandForward and
		/// PutHandForwardHint hold the same text.
		/// </summary>
		public const string PutHandForward = "Put a hand forward";
		public const string HoldHandOverBalloon = "Hold hand over balloon";
		public const string PopWrongBalloons = "Pop all wrong balloons";
		public const string PutHandForwardHint = "Put a hand forward";
		public const string GrabObject = "Grab an object";
		public const string MoveToCorrectBasket = "Move it to correct basket";
		public const string CheckAnswerGestures = "Check answer gestures";
		public const string LookForQuestions = "Look for questions";
		public const string AnswerWithGestures = "Answer with gestures";
		public const string JumpToMoveUp = "Jump to move up";
		public const string SquatToMoveDown = "Squat to move down";
		public const string KickToAnswer = "Kick to answer";
		public const string SpreadOutArm = "Spread out your arm";
		public const string MovePlatform = "Move platform up or down";
		public const string BringHedgehogsHome = "Bring all hedgehogs home";
		public const string SwingRightHand = "Swing right hand";
		public const string SwingLeftHand = "Swing left hand";
		public const string SortApples = "Sort the apples";
		/// <summary>
		/// Navigation and menu buttons. Quit and QuitGame are both "Quit", and Play matches PlayNow
		/// further down, so a label change must be made in whichever twin a screen reads.
		/// </summary>
		public const string Back = "Back";
		public const string BackToGames = "Back to games";
		public const string BackToGrades = "Back to grades";
		public const string BackToMainMenu = "Back to main menu";
		public const string BackToThemes = "Back to themes";
		public const string Exit = "Exit";
		public const string Ready = "Ready";
		/// <summary>
		/// Same text as GameText.JumpLabel, a separate constant in another class.
		/// </summary>
		public const string Jump = "Jump";
		public const string Play = "Play";
		public const string QuickPlay = "Quick Play";
		public const string Quit = "Quit";
		public const string QuitGame = "Quit";
		public const string Restart = "Restart";
		public const string Resume = "Resume";
		/// <summary>
		/// Titles of single games, built from a topic and number range, often followed by a colon
		/// and a play style or task such as Balloons, Football or True or False. AddSubTo100 holds
		/// the same text as AddSubTo100Category, and AddTo100 the same as AddTo100Category.
		/// </summary>
		public const string AddSubTo100 = "Addition and Subtraction to 100";
		public const string AddSubTo10000 = "Addition and Subtraction to 10,000";
		public const string AddSubTo1000FillBlanks = "Addition and Subtraction to 1000: Fill the Blanks";
		public const string AddSubTo1000Equations = "Addition and Subtraction to 1000: Solve Equations";
		public const string AddSubTo1000TrueFalse = "Addition and Subtraction to 1000: True or False";
		public const string AddSubTo100FillBlanks = "AdditionAndSubtractionTo100: Fill the Blanks";
		public const string AddSubTo10FillBlanks = "Addition and Subtraction to 10: Fill the Blanks";
		public const string AddSubTo10Equations = "Addition and Subtraction to 10: Solve Equations";
		public const string AddSubTo10TrueFalse = "Addition and Subtraction to 10: True or False";
		public const string AddSubTo20HowMuch = "Addition and Subtraction to 20: How Mush Is...?";
		public const string AddSubTo20PlusMinus = "Addition and Subtraction to 20: Plus or Minus";
		public const string AddSubTo20TrueFalse = "Addition and Subtraction to 20: True or False";
		public const string AddOrSubTo100 = "Addition or Subtraction to 100";
		public const string AddTo100 = "Addition to 100";
		public const string AddTo10Baskets = "Addition to 10: Baskets";
		public const string AddTo10Football = "Addition to 10: Football";
		public const string AddTo10Routes = "Addition to 10: Routes";
		public const string AddTo20Balloons = "Addition to 20: Balloons";
		public const string AddRoundBalloons = "Addition with Round Numbers: Balloons";
		public const string AddRoundFootball = "Addition with Round Numbers: Football";
		public const string AddRoundRoutes = "Addition with Round Numbers: Routes";
		public const string AddMixedNumbers = "Add Mixed Numbers";
		public const string AddTwoDigitNumbers = "Adding Two-digit Numbers";
		public const string ChooseSumsBaskets = "Choose Sums to 100: Baskets";
		public const string ChooseSumsEvents = "Choose Sums to 100: Events";
		public const string CompareDecimalsFractions = "Compare Decimals and Fractions";
		public const string CompareFractions = "Compare Fractions";
		public const string CompareFractionsNumbers = "Compare Fractions and Numbers";
		public const string CompareNegativeNumbers = "Compare Negative Numbers";
		public const string CompareNumbers = "Compare Numbers";
		public const string CompareNumbersTo100 = "Compare Numbers to 100";
		public const string ComparePercentages = "Compare Percentages";
		public const string CompareProductToNumber = "Compare Product to a Number";
		public const string CompareSubtractionsTo20 = "Compare Subtractions to 20";
		public const string CompareSumsDiffTo10 = "Compare Sums and Differences to 10";
		public const string CompareSumsDiffTo20 = "Compare Sums and Differences to 20";
		public const string CompareSumsTo100 = "Compare Sums to 100";
		public const string DivisionTo1000 = "Division to 1,000";
		public const string DivisionTrueFalse = "Division: True or False";
		public const string DivisionBalloons = "Division: Balloons";
		public const string DivisionFootball = "Division: Football";
		public const string DivisionRemainders = "Division with Remainders";
		public const string EquivalentFractions = "Equivalent Fractions";
		public const string ExpandedForm = "Expanded Form";
		public const string MulDivTo1000FillBlanks = "Multiplication and Division to 1,000: Fill the Blanks";
		public const string MultiplicationTo1000 = "Multiplication to 1,000";
		public const string MultiplicationTrueFalse = "Multiplication: True or False";
		public const string MulBigBalloons = "Multiplication with Big Numbers: Balloons";
		public const string MulBigFootball = "Multiplication with Big Numbers: Football";
		public const string MulBigTrueFalse = "Multiplication with Big Numbers: True or False";
		public const string MultiplyByWholeNumber = "Multiply by a Whole Number";
		public const string MultiplyTwoDigitNumbers = "Multiply Two-digit Numbers";
		public const string NumberNames = "Number Names";
		public const string NumberOrder = "Number Order";
		public const string NumberOrderBaskets = "Number Order: Baskets";
		public const string NumberOrderFootball = "Number Order: Football";
		public const string NumbersTo100Missing = "Numbers to 100: Missing Number";
		public const string NumbersTo100Names = "Numbers to 100: Number Names";
		public const string NumbersTo10Missing = "Numbers to 10: Missing Number";
		public const string OddEvenSumsTo20 = "Odd or Even Sums to 20";
		public const string PercentagesFractions = "Percentages and Fractions";
		public const string PercentagesNumbers = "Percentages and Numbers";
		public const string PlaceValue = "Place Value";
		public const string RoundToNearest = "Round to the Nearest 10 or 100";
		public const string SequenceTo1000Missing = "Sequence to 1,000: Missing Number";
		public const string SequenceTo10Missing = "Sequence to 10: Missing Number";
		public const string SubtractionTo10Baskets = "Subtraction to 10: Baskets";
		public const string SubtractionTo10Routes = "Subtraction to 10: Routes";
		public const string SubtractMixedNumbers = "Subtract Mixed Numbers";
		public const string TimesTableMultiplication = "Times Table: Multiplication";
		public const string TimesTableTrueFalse = "Times Table: True or False";
		public const string TimesTableBalloons = "Times Table: Balloons";
		public const string TimesTableFootball = "Times Table: Football";
		/// <summary>
		/// Dialog words and messages; Ok here and OkButton further down are both "OK".
		/// </summary>
		public const string Cancel = "Cancel";
		/// <summary>
		/// The © sign lies outside ASCII, so the source file must stay in an encoding the compiler
		/// reads correctly, such as UTF-8; {0} takes one argument.
		/// </summary>
		public const string CopyrightFormat = "© {0} Zalronix OOD. All rights reserved";
		public const string ProblemRestartMessage = "Zalronix has encountered a problem. You need to restart it.";
		public const string Equivalent = "Equivalent";
		public const string Error = "Error";
		public const string No = "No";
		public const string NotEquivalent = "Not Equivalent";
		public const string Ok = "OK";
		public const string UpdateKinectPrompt = "Zalronix will now update your Kinect software. Do you want to start the update now?";
		/// <summary>
		/// string.Format with one argument x yields the word Version, a space, then the text of x.
		/// </summary>
		public const string VersionFormat = "Version {0}";
		public const string Yes = "Yes";
		/// <summary>
		/// Sensor status messages; OopsError and OopsErrorHint hold identical text.
		/// </summary>
		public const string AllSet = "All set!";
		public const string SensorNotGenuine = "This sensor is not genuine";
		public const string Kinect360NotSupported = "Kinect for Xbox 360 not supported";
		public const string KinectNotConnected = "Kinect is not connected";
		public const string OopsError = "Oops, there is an error";
		public const string Initializing = "Initializing";
		public const string TooManyUsbDevices = "Too many USB devices";
		public const string PlugPowerCordIn = "Plug my power cord in";
		public const string OopsErrorHint = "Oops, there is an error";
		/// <summary>
		/// Play-style names; Balloons, Baskets, Events, Football, Routes and Sorting repeat the
		/// values of GameText's matching Label constants, and the two classes hold these words
		/// separately.
		/// </summary>
		public const string Balloons = "Balloons";
		public const string Baskets = "Baskets";
		public const string Close = "Close";
		public const string Continue = "Continue";
		public const string Events = "Events";
		/// <summary>
		/// Failure messages for moving the license; the related prompt, confirmation, instructions
		/// and title appear further down under names starting with InternetRequired and Transfer.
		/// </summary>
		public const string TransferProblemFromComputer = "There was a problem while trying to transfer your license from your computer";
		public const string TransferProblem = "There was a problem while trying to transfer your license";
		public const string Football = "Football";
		public const string HowToPlay = "How to play?";
		public const string HowToSetUp = "How to set up?";
		/// <summary>
		/// One long paragraph with no line breaks, so any wrapping is left to the code that draws
		/// it.
		/// </summary>
		public const string AboutText = "Zalronix is an exciting series of educational games for Primary School Mathematics. It combines natural body exercises with engaging Math problems to make learning a truly enjoyable experience for everyone.";
		public const string InternetRequiredPrompt = "This action requires active Internet connection. Continue?";
		public const string TransferRequestSent = "Transfer request has been successfully initiated. Please wait while we contact you with a new license key";
		/// <summary>
		/// Top-level menu section names.
		/// </summary>
		public const string Games = "Games";
		public const string Home = "Home";
		public const string Kinect = "Kinect";
		public const string Settings = "Settings";
		/// <summary>
		/// Paging buttons; PlayNow is also "Play", identical to Play above.
		/// </summary>
		public const string Next = "Next";
		public const string PlayNow = "Play";
		public const string Previous = "Previous";
		/// <summary>
		/// Info text and button label for running activation again.
		/// </summary>
		public const string ReactivateInfo = "Activate Zalronix again. You might be asked to reactivate Zalronix in order to activate additional features that you have purchased.";
		public const string Reactivate = "Reactivate";
		public const string Routes = "Routes";
		public const string Sorting = "Sorting";
		/// <summary>
		/// Multi-sentence paragraph with no line breaks, like AboutText.
		/// </summary>
		public const string TransferInstructions = "If you plan to use Zalronix on another computer, you must remove the license from this computer. After that, you must wait for support to email you the new license key. In case of problems, write to office@vendor.example in English.";
		public const string TransferLicense = "Transfer License";
		public const string Welcome = "Welcome to Zalronix!";
		/// <summary>
		/// Subject area names; Fractions, NegativeNumbers, Percentages and MulDiv each match a
		/// Category constant at the end of the class word for word.
		/// </summary>
		public const string AddSub = "Addition and Subtraction";
		public const string Fractions = "Fractions";
		public const string MulDiv = "Multiplication and Division";
		public const string NegativeNumbers = "Negative Numbers";
		public const string NumberTheory = "Number Theory";
		public const string Percentages = "Percentages";
		/// <summary>
		/// OkButton has the same text as Ok.
		/// </summary>
		public const string Lost = "Lost";
		public const string OkButton = "OK";
		/// <summary>
		/// Category names, running from ranges to 10 and 20 through 100 and 1000 to big numbers,
		/// fractions, negative numbers and percentages.
		/// </summary>
		public const string AddSubTo10 = "Addition and Subtraction to 10";
		public const string AddSubTo20 = "Addition and Subtraction to 20";
		public const string AddTo10 = "Addition to 10";
		public const string AddTo20 = "Addition to 20";
		public const string NumbersTo10 = "Numbers to 10";
		public const string SubtractionTo10 = "Subtraction to 10";
		public const string AddSubTo100Category = "Addition and Subtraction to 100";
		public const string AddTo100Category = "Addition to 100";
		public const string Division = "Division";
		public const string Multiplication = "Multiplication";
		public const string MulDivCategory = "Multiplication and Division";
		public const string NumbersTo100Category = "Numbers to 100";
		public const string AddSubTo1000 = "Addition and Subtraction to 1000";
		public const string MulDivTo1000 = "Multiplication and Division to 1000";
		public const string NumbersTo1000Category = "Numbers to 1000";
		public const string AddTo1000000 = "Addition to 1,000,000";
		public const string BigNumbersCategory = "Big Numbers";
		public const string MultiplyBy10To90 = "Multiplication by 10, 20, ..90";
		public const string FractionsCategory = "Fractions";
		public const string NegativeNumbersCategory = "Negative Numbers";
		public const string PercentagesCategory = "Percentages";
		#endregion
	}
}
