/*
 * A tree of UI scenes walked by GameUIFlow: advance to a child, retreat to the parent, or jump
 * to a node by name.
 */
using System.Collections.Generic;

public class SceneFlow
{
    public class Node
    {
        public string name;
        public string sceneName;
        public List<Node> children = new List<Node>();
        public Node parent;

        public Node(string name, string sceneName, params Node[] children)
        {
            this.name = name;
            this.sceneName = sceneName;
            foreach (Node child in children)
            {
                child.parent = this;
                this.children.Add(child);
            }
        }
    }

    public Node root;
    public Node CurrentNode;

    public SceneFlow(Node root)
    {
        this.root = root;
        CurrentNode = root;
    }

    /// Moves to the child at childIndex and returns it; null (and no move) when there is none.
    public Node Advance(int childIndex)
    {
        if (childIndex < 0 || childIndex >= CurrentNode.children.Count)
        {
            return null;
        }
        CurrentNode = CurrentNode.children[childIndex];
        return CurrentNode;
    }

    /// Moves to the parent; the root stays.
    public void Retreat()
    {
        if (CurrentNode.parent != null)
        {
            CurrentNode = CurrentNode.parent;
        }
    }

    /// Moves to the node with that name; an unknown name leaves the current node.
    public void JumpTo(string name)
    {
        Node node = Find(root, name);
        if (node != null)
        {
            CurrentNode = node;
        }
    }

    private Node Find(Node node, string name)
    {
        if (node.name == name)
        {
            return node;
        }
        foreach (Node child in node.children)
        {
            Node found = Find(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
