
/*
 * Base for battle actions, giving subclasses the shared battle view singleton.
 */
namespace BattleAction
{
    public class BattleActionBase 
    {
        public BattleActionBase()
        {
        }

        protected BattleViewForDesign GetUtils()
        {
            return BattleViewForDesign.Instance;
        }
    }
}
