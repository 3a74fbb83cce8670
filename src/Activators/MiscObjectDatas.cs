/*
 * Shared declarations with no behaviour of their own: delegate signatures for callbacks, direction
 * enums for tile movement, platform and game-status enums, an ad impression error enum and a
 * struct of four unsigned words.
 */
using UnityEngine;

using Activators;

using ChartboostSDK;

public delegate void BaseDelegate ();
public delegate void BaseIntDelegate (int i);

public enum ForceBoolean { none, forceTrue, forceFalse }

//
//      Gameplay stuff.
//

public delegate void OnAnimationComplete ();

//
//      Tiles stuff.
//

public enum direction 
{ 
    /// <summary>
    /// none is the first member, value 0, so a direction field left at its default reads as no
    /// direction.
    /// </summary>
    none, left, right, up, down
};

// Diagonals.
public enum diagDirection 
{ 
    none, leftUp, rightUp, rightDown, leftDown
};

// Activators stuff.

namespace Activators
{
    /// <summary>
    /// Matches the shape of completion callbacks such as TitleScreenHax.DoneActivation, which
    /// receive the activator that finished.
    /// </summary>
    public delegate void ActivationCompleted(Activator activator);
}

// Game levels stuff.

namespace GameLevels
{
    public delegate void LevelButtonInitDelegate(int i, Buttons2D.Button2DR_Level button);
}

//
//  Enum for getting the platform.
//

public enum PlatformType { PC, Mobile, Unknown }

public enum GameStatus { pre, inProgress, defeated, victory, restarting, quitting }

//
//  Chartboost errors.
//

namespace ChartboostSDK
{
    // enum code
    public enum CBImpressionError
    {
        Internal,
        InternetUnavailable,
        TooManyConnections,
        WrongOrientation,
        FirstSessionInterstitialsDisabled,
        NetworkFailure,
        NoAdFound,
        /// <summary>
        /// Implicit numbering makes NoAdFound 6, so no member takes 7. The explicit 8 restarts the
        /// count, which makes NoHostActivity 9 and ErrorDisplayingView 18.
        /// </summary>
        ImpressionAlreadyVisible = 8,
        NoHostActivity,
        UserCancellation,
        InvalidLocation,
        VideoUnAvailable,
        VideoIdMissing,
        ErrorPlayingVideo,
        InvalidResponse,
        AssetsDownloadFailure,
        ErrorCreatingView,
        ErrorDisplayingView
    }
}

internal struct ABCDStruct
{
    public uint A;
    public uint B;
    public uint C;
    public uint D;
};


namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation,
    bool shouldAutoAccept);
}

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
