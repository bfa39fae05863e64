// Stand-in for Rewired.Interfaces.IUserDataStore (Rewired input manager): where the players'
// changed controller maps are saved and loaded.
namespace Rewired.Interfaces
{
    public interface IUserDataStore
    {
        void Load();
        void Save();
    }
}
