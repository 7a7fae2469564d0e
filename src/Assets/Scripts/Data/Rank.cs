/*
 * Immutable rank record: its index, the XP at which it starts, and XPWidth, the XP needed to reach
 * the next rank.
 */
namespace Assets.Scripts.Data
{
    public class Rank
    {
        public Rank(int index, int startXP, int xpWidth)
        {
            Index = index;
            StartXP = startXP;
            XPWidth = xpWidth;
        }

        public int Index { get; private set; }
        public int StartXP { get; private set; }
        public int XPWidth { get; private set; }
    }
}
