// Stand-in for the Google Play Games plugin's multiplayer invitation, an outside package that is not here.
// src names the type in one delegate only, so it is empty.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}
