namespace ChartboostSDK
{
		/*! @enum CBLevelType
 *  @abstract The different types of game levels.
 *  @discussion It is helpful to provide game level information in events
 *  since some analytics services will brreak down events
 *  per level and help you uncover useful intsights into 
 *  your users' behavior.
 */
	public enum CBLevelType {
		/// <summary>
		/// Starting at 1, the rest count upward: CURRENT_AREA is 2, CHARACTER_LEVEL 3,
		/// OTHER_SEQUENTIAL 4 and OTHER_NONSEQUENTIAL 5.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		/// <summary>
		/// The value 4 comes only from implicit numbering, since the trailing note is just a
		/// comment. Inserting or reordering members above changes it silently.
		/// </summary>
		OTHER_SEQUENTIAL, // for unknown types of level = 4,
		/// <summary>
		/// The last member is 5. A value appended after it gets 6 without moving existing numbers.
		/// </summary>
		OTHER_NONSEQUENTIAL // for other types of level = 5,
	}

	/*!	@enum CBStatusBarBehavior
	 *  @abstract Manages the status bar's hidden state behavior on iOS
	 *  and Android.
	 *  
	 *	@discussion When an ad is presented on iOS or Android, it may undesirably dismiss
	 *  the status bar, shifting apps up by 30 px. Use instances of this enum to control whether
	 *	the game app or SDK is responsible for restoring the state of the status bar after it is displayed.
	 */
	public enum CBStatusBarBehavior {
		/*! @const CBStatusBarBehaviorIgnore
		 *  @abstract Both the SDK and caller ignore the state of the status bar.
		 *  @discussion The caller (typically a game or app) is responsible for restoring
		 *  the state of the status bar after it is dismissed.
		 */
		Ignore,
		/*! @const CBStatusBarBehaviorRespectButtons
		 *  @abstract The SDK respects the state of the status bar only to display or remove back button.
		 *  @discussion The SDK hides, shows the back button in both Chartboost interstitial and rewardedvideo on Android.
		 *  The caller (typically a game or app) is responsible for preserving the visibility of the status bar.
		 *  @see UIStatusBarStyle
		 */
		RespectButtons,
		/*! @const CBStatusBarBehaviorRespect
		 *  @abstract The SDK respects the hidden status state of the status bar both on iOS and Android.
		 *  @discussion The SDK manages the display of the status bar on Chartboost interstitials and rewarded video on both iOS and Android.
		 */
		Respect
	}
}
