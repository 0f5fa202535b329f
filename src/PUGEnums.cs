/*
 * Declares shared enumerations for tween direction and enabling, map editing and shapes, game
 * states, scenes and music, plus GK_, MP_, iOS and SM types, and one interface for
 * push-notification calls. None of the types hold state or logic; each enum only names integer
 * values, and the interface only lists methods an implementation must supply.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


#region AnimationDirection
namespace AnimationOrTween
{
	/// <summary>
	/// Which direction the tween will play the animation in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are signed, so Reverse and Forward are negatives of each other and Toggle is the
		/// zero and default value.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	
	/// <summary>
	/// What to do when the tweener is disabled.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These use the same -1/0/1 numbers as Direction, so DisableAfterReverse equals
		/// (int)Direction.Reverse and DisableAfterForward equals (int)Direction.Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do when the tweener is enabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
#endregion


/// <summary>
/// Members without explicit values number from 0 in declared order, so player is 0 and the default;
/// inserting or reordering members shifts every later value.
/// </summary>
public enum EnemyType {
	player, BagBoss, SmallBoss, EnemyBoss
}


public enum GK_CollectionType {
    FRIENDS = 0,
    GLOBAL = 1
}

public enum GK_InviteRecipientResponse {
    Accepted = 0,
    Declined = 1,
    Failed = 2,
    Incompatible = 3,
    UnableToConnect = 4,
    NoAnswer = 5
}

public enum GK_MatchSendDataMode {
    RELIABLE = 0,
    UNRELIABLE = 1
}

public enum GK_MatchType {
    TurnBased = 0,
    RealTime = 1
}
public enum GK_PhotoSize {
    GKPhotoSizeSmall = 0,
    GKPhotoSizeNormal = 1
}
public enum GK_PlayerConnectionState {
    Unknown = 0,
    Connected = 1,
    Disconnected = 2
}

public enum GK_TimeSpan {
    TODAY = 0,
    WEEK = 1,
    ALL_TIME = 2
}

public enum GK_TurnBasedMatchStatus {
    Unknown = 0,
    Open = 1,
    Ended = 2,
    Matching = 3
}

public enum GK_TurnBasedParticipantStatus {
    Unknown = 0,
    Invited = 1,
    Declined = 2,
    Matching = 3,
    Active = 4,
    Done = 5
}
/// <summary>
/// Numbering starts at 1, so default(IOSDateTimePickerMode) is 0, which is not a named member.
/// </summary>
public enum IOSDateTimePickerMode {
    Time = 1,
    Date = 2,
    DateAndTime = 3,
    CountdownTimer = 4
}

public enum IOSDialogResult {
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED
}
public enum IOSGalleryLoadImageFormat {
    PNG,
    JPEG
}
public enum InAppPurchaseState {
    Purchased,
    Failed,
    Deferred,
    Restored
}

public enum MP_MusicPlaybackState {
    Stopped = 0,
    Playing = 1,
    Paused = 2,
    MPMInterrupted = 3,
    SeekingForward = 4,
    SeekingBackward = 5
}

public enum MP_MusicRepeatMode {
    /// <summary>
    /// Default (0) is a separate member from None (1), so an unset value is not the same as turning
    /// repeat off.
    /// </summary>
    Default = 0,
    None = 1,
    One = 2,
    All = 3
}

public enum MP_MusicShuffleMode {
    Default = 0,
    Off = 1,
    Songs = 2,
    Albums = 3
}

public enum MapArea {
	None, Player, Normal, Enemy
}

/// <summary>
/// Values are implicit, so the order here fixes each mode's number; None is 0 and Read is 13.
/// </summary>
public enum MapMode {
	None, Editor, SetAxis, SetPlayer, SetNormal, SetEnemy, SetSqu, SetEqu, SetIso, SetTri, SetHex, SetOct, SetHalfSqu, Read
}

public enum MapShape {
	None, Square, EquTriangle, IsoTriangle, Triangle, Hexagon, Octagon, HalfSquare
}

public enum Mode {
	/// <summary>
	/// Normal is an alias of Rotate, so both are 0 and compare equal, and Fold is 1.
	/// </summary>
	Rotate, Fold, Normal = Rotate
}

public enum Music {
	SelectScene, ChinaBg, ThailandBg, MexicoBg, IndiaBg, Bonus
}

public interface OneSignalPlatform {
    /// <summary>
    /// Each level is given as a OneSignal.LOG_LEVEL value.
    /// </summary>
    void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);

    void RegisterForPushNotifications();

    void SendTag(string tagName, string tagValue);

    void SendTags(IDictionary<string, string> tags);

    void GetTags();

    void DeleteTag(string key);

    void DeleteTags(IList<string> keys);

    void OnApplicationPause(bool paused);

    /// <summary>
    /// Like GetTags, this returns void, so an implementation cannot hand back a result through the
    /// call itself.
    /// </summary>
    void IdsAvailable();
	
	void FireNotificationReceivedEvent(string jsonString, OneSignal.NotificationReceived notificationReceived);
}

public enum PlayMode {
	None, Play, Replay
}

public enum RotateAxis {
	None, RotateX, RotateY, RotateZ
}

public enum SMGroupStatus {
    New,
	Open,
	Visited,
	Done
}

/// <summary>
/// These members match SMGroupStatus by name and number, but the two types are distinct and need an
/// explicit cast between them.
/// </summary>
public enum SMLevelStatus {
    New,
	Open,
	Visited,
	Done
}

public enum SMTransitionState {
    In,
    Out,
    Hold
}

public enum SMWorkflowActionType {
	LoadNextLevel,
	LoadScreen
}

public enum Scene {
	China, Thailand, Mexico, India
}

public enum State {
	Logo, Login, ModeSelection, ChooseLevel, Bonus, ChapterScene, LevelScene, GameScenes, MainScene
}

public enum iAdGravity {
    TOP, BOTTOM
}
