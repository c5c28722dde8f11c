namespace GooglePlayGames.BasicApi.Multiplayer
{
}
