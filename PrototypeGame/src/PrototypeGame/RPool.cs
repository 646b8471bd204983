using System.Collections.Generic;
using FarseerGames.FarseerPhysics.Collisions;

namespace PrototypeGame
{
    /// <summary>
    /// A fixed pool whose items are all built up front. Retrieve hands out an inactive node and
    /// Return takes it back; a node keeps its index and its item for the life of the pool. When no
    /// node is free, Retrieve hands out again the active node retrieved longest ago.
    /// </summary>
    public class RPool<T> where T : new()
    {
        public class Node
        {
            public Node(int nodeIndex, T item)
            {
                NodeIndex = nodeIndex;
                Item = item;
            }

            public int NodeIndex { get; private set; }
            public T Item { get; set; }
        }

        private readonly Node[] _nodes;
        private readonly bool[] _active;
        private readonly Stack<int> _free;
        private readonly long[] _retrievedAt;
        private long _retrievals;

        public RPool(int capacity, ContainerTypeID poolID)
        {
            PoolID = poolID;
            _nodes = new Node[capacity];
            _active = new bool[capacity];
            _free = new Stack<int>(capacity);
            _retrievedAt = new long[capacity];
            for (int i = capacity - 1; i >= 0; i--)
            {
                _nodes[i] = new Node(i, new T());
                _free.Push(i);
            }
        }

        public ContainerTypeID PoolID { get; private set; }

        public IEnumerable<Node> AllNodes
        {
            get { return _nodes; }
        }

        /// <summary>
        /// Checks each node as the walk reaches it, so nodes may be retrieved or returned meanwhile.
        /// </summary>
        public IEnumerable<Node> ActiveNodes
        {
            get
            {
                for (int i = 0; i < _nodes.Length; i++)
                {
                    if (_active[i])
                        yield return _nodes[i];
                }
            }
        }

        public Node Retrieve()
        {
            int nodeIndex = 0;
            if (_free.Count > 0)
                nodeIndex = _free.Pop();
            else
            {
                for (int i = 1; i < _nodes.Length; i++)
                {
                    if (_retrievedAt[i] < _retrievedAt[nodeIndex])
                        nodeIndex = i;
                }
            }
            _active[nodeIndex] = true;
            _retrievedAt[nodeIndex] = ++_retrievals;
            return _nodes[nodeIndex];
        }

        public Node Get(int nodeIndex)
        {
            return _nodes[nodeIndex];
        }

        public bool Active(int nodeIndex)
        {
            return _active[nodeIndex];
        }

        public void Return(int nodeIndex)
        {
            if (!_active[nodeIndex])
                return;
            _active[nodeIndex] = false;
            _free.Push(nodeIndex);
        }

        public void SetItemValue(Node node)
        {
            _nodes[node.NodeIndex].Item = node.Item;
        }
    }
}
