/*
 * One parsed script line, run against the player that shows the comic.
 */
namespace RallaLia.DiceBreaker.Comics
{
    public interface ICommand
    {
        void Execute(IComicPlayer player);
    }
}
