/*
 * Contract for saving and loading typed values by one identifier, or by room id and property name.
 */
namespace VellaDor.Zombie
{
    public interface ISaveGame
    {
        void Save<T>(T data, string identifier);
        bool Exists(string identifier);
        T Load<T>(string identifier);
        T Load<T>(int roomID, string property);
        void Save<T>(T data, int roomID, string property);
        void Settings();
    }
}
