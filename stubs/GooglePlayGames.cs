// Stand-in for the Google Play Games plugin: ManagerGoogle names its namespace and calls nothing in it.
namespace GooglePlayGames { }
