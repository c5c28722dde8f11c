namespace GooglePlayGames.OurUtils
{
}
