using System.Collections.Generic;

/// <summary>
/// One slot of a knockout tree: who holds it, and whether that side won there. The root is the
/// final; its two children are the semi-finals, and so on down to the first round.
/// </summary>
public class MatchNode
{
    public MatchObjectBase match_object;
    public bool is_win;
    public MatchNode left;
    public MatchNode right;

    public MatchNode(MatchObjectBase match_object, bool is_win)
    {
        this.match_object = match_object;
        this.is_win = is_win;
    }

    /// <summary>
    /// Builds the tree from level down to depth; the objects and flags come level by level, each
    /// level from left to right.
    /// </summary>
    public static void BuildTree(ref MatchNode root, Queue<MatchObjectBase> objects, Queue<bool> flags, byte depth, int level)
    {
        root = new MatchNode(objects.Dequeue(), flags.Dequeue());
        List<MatchNode> row = new List<MatchNode>();
        row.Add(root);
        for (int l = level + 1; l <= depth; l++)
        {
            List<MatchNode> next = new List<MatchNode>();
            foreach (MatchNode parent in row)
            {
                parent.left = new MatchNode(objects.Dequeue(), flags.Dequeue());
                parent.right = new MatchNode(objects.Dequeue(), flags.Dequeue());
                next.Add(parent.left);
                next.Add(parent.right);
            }
            row = next;
        }
    }
}
