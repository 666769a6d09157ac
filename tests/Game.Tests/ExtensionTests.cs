/*
 * Checks the helper extensions on arrays, transforms and vectors, and the Bar component, with no
 * scene loaded. The random facts repeat 50 draws so that an outcome that is allowed but not
 * certain has room to show up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ExtensionTests : EngineTest
{
    private static readonly string[] Items = { "a", "b", "c", "d", "e" };

    [Fact]
    public void RandomArrayPicksDistinctItemsWhenAskedForFewerThanItHas()
    {
        // With 4 asked from 5 items, every one of the 50 draws must hold 4 different items.
        for (int run = 0; run < 50; run++)
            Assert.Equal(4, Items.RandomArray(4).Distinct().Count());
    }

    [Fact]
    public void RandomArrayRepeatsItemsWhenAskedForAsManyAsItHasOrMore()
    {
        var picked = Enumerable.Range(0, 50).Select(_ => Items.RandomArray(5)).ToArray();
        Assert.All(picked, p => Assert.Subset(Items.ToHashSet(), p.ToHashSet()));
        // Asking for all 5 may repeat items. Only a repeat in at least one of the 50 draws is
        // required, not in each.
        Assert.Contains(picked, p => p.Distinct().Count() < 5);
    }

    [Fact]
    public void RandomArrayRepeatsBelowItsLengthOnlyWhenItCan()
    {
        // The second argument decides repeats below the length: false keeps all 4 distinct in
        // every draw, and true must repeat at least once in 50.
        Assert.All(Enumerable.Range(0, 50), _ => Assert.Equal(4, Items.RandomArray(4, false).Distinct().Count()));
        Assert.Contains(Enumerable.Range(0, 50), _ => Items.RandomArray(4, true).Distinct().Count() < 4);
    }

    [Fact]
    public void ChildsLeavesOutTheFirstChild()
    {
        var parent = new GameObject("Points").transform;
        foreach (var name in new[] { "Label", "P1", "P2" })
            new GameObject(name).transform.parent = parent;

        // Childs skips the first child, here "Label", and keeps the rest in order.
        Assert.Equal(new[] { "P1", "P2" }, parent.Childs().Select(t => t.name));
    }

    [Fact]
    public void VectorExtensionsKeepTheNamedAxes()
    {
        var v = new Vector3(1, 2, 3);
        var r = new Vector3(7, 8, 9);

        // XZ zeroes y and Y keeps only y. With a second vector, the named axes come from the first
        // and the others from the second, so X(r) gives (1, 8, 9).
        Assert.Equal(new Vector3(1, 0, 3), v.XZ());
        Assert.Equal(new Vector3(0, 2, 0), v.Y());
        Assert.Equal(new Vector3(1, 8, 3), v.XZ(r));
        Assert.Equal(new Vector3(7, 2, 3), v.YZ(r));
        Assert.Equal(new Vector3(1, 8, 9), v.X(r));
    }

    [Fact]
    public void BarFillShowsThatManyCells()
    {
        var bar = new GameObject("Bar").AddComponent<Bar>();
        bar.childsBgs = Enumerable.Range(0, 10).Select(i => new GameObject("Cell" + i)).ToArray();

        bar.Fill = 4;

        // Setting Fill to 4 activates cells 0 to 3 only.
        Assert.Equal(4, bar.childsBgs.Count(c => c.activeSelf));
        Assert.False(bar.childsBgs[4].activeSelf);
    }
}
