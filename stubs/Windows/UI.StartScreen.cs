// Stand-in for the phone's Windows Runtime: Windows.UI.StartScreen. The host side pins a tile with
// RequestCreateAsync; FindAllAsync lists the pinned tiles in the order pinned.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Windows.UI.StartScreen
{
    public sealed class SecondaryTile
    {
        private static readonly List<SecondaryTile> pinned = new List<SecondaryTile>();

        public SecondaryTile(string tileId)
        {
            TileId = tileId;
        }

        public string TileId { get; private set; }

        public static Task<IReadOnlyList<SecondaryTile>> FindAllAsync()
        {
            lock (pinned)
            {
                return Task.FromResult<IReadOnlyList<SecondaryTile>>(pinned.ToArray());
            }
        }

        public Task<bool> RequestCreateAsync()
        {
            lock (pinned)
            {
                if (pinned.Exists(tile => tile.TileId == TileId))
                {
                    return Task.FromResult(false);
                }
                pinned.Add(this);
                return Task.FromResult(true);
            }
        }
    }
}
