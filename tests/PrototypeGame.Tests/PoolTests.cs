/*
 * Tests RPool on its own, with no game running, using a capacity of 3. It checks that a node
 * returned twice is still handed out only once, that active nodes can be returned while they are
 * walked, and that a full pool gives back its oldest active node.
 */
using System.Linq;
using FarseerGames.FarseerPhysics.Collisions;
using Xunit;

namespace PrototypeGame.Tests
{
    public class PoolTests
    {
        [Fact]
        public void APoolHandsOutEachNodeOnceEvenWhenANodeIsReturnedTwice()
        {
            RPool<object> pool = new RPool<object>(3, ContainerTypeID.BULLET);
            RPool<object>.Node first = pool.Retrieve();
            RPool<object>.Node second = pool.Retrieve();
            pool.Return(first.NodeIndex);
            // The second Return of the same index must not free a second slot.
            pool.Return(first.NodeIndex);

            RPool<object>.Node[] handedOut = { second, pool.Retrieve(), pool.Retrieve() };
            // If the double return had counted twice, the two retrievals could hand out the same
            // node, and fewer than 3 distinct indices would appear.
            Assert.Equal(3, handedOut.Select(n => n.NodeIndex).Distinct().Count());

            // Walking the active nodes stays valid while they are returned.
            foreach (RPool<object>.Node node in pool.ActiveNodes)
                pool.Return(node.NodeIndex);
            Assert.Empty(pool.ActiveNodes);
        }

        [Fact]
        public void AFullPoolHandsBackTheActiveNodeRetrievedLongestAgo()
        {
            RPool<object> pool = new RPool<object>(3, ContainerTypeID.BULLET);
            RPool<object>.Node first = pool.Retrieve();
            RPool<object>.Node second = pool.Retrieve();
            pool.Retrieve();
            pool.Return(first.NodeIndex);
            // The freed node is handed out again as the same object.
            Assert.Same(first, pool.Retrieve());

            // The pool is full and first was just retrieved again, so second is now the oldest
            // active node and is the one reused. The active count stays at 3.
            Assert.Same(second, pool.Retrieve());
            Assert.Equal(3, pool.ActiveNodes.Count());
        }
    }
}
