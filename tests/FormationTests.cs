/*
 * Checks with xUnit how each formation lays out transforms through FormationController, and how
 * the controller handles rebuilds, pins and scale. Most tests make new transforms with Animals,
 * hand them and a formation to a new controller, call Reset, and compare the positions as (x, y,
 * z) tuples from Pos. A new Transform's position is all zeros, so an animal that was not moved
 * reads (0, 0, 0).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AnimalEditor.Population;
using Formation;
using UnityEngine;
using Xunit;

public class FormationTests
{
    static List<Transform> Animals(int count)
    {
        return Enumerable.Range(0, count).Select(_ => new Transform()).ToList();
    }

    static (float, float, float) Pos(Transform transform)
    {
        return (transform.position.x, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// Makes count new transforms, places them with a new controller's Reset, and returns them. The
    /// controller itself is not kept.
    /// </summary>
    static List<Transform> Place(IFormation formation, int count)
    {
        var animals = Animals(count);
        new FormationController(formation, animals).Reset();
        return animals;
    }

    [Fact]
    public void RowPlacesAnimalsAlongX()
    {
        var animals = Place(new RowFormation(3, 2), 3);
        Assert.Equal(new[] { (0f, 0f, 0f), (2f, 0f, 0f), (4f, 0f, 0f) }, animals.Select(Pos));
    }

    [Fact]
    public void ColumnPlacesAnimalsAlongZ()
    {
        var animals = Place(new ColumnFormation(3, 2), 3);
        Assert.Equal(new[] { (0f, 0f, 0f), (0f, 0f, 2f), (0f, 0f, 4f) }, animals.Select(Pos));
    }

    [Fact]
    public void SquareFillsRowsOfTheSmallestSideThatHoldsAll()
    {
        // The test expects five animals in rows of three along x at spacing 2, because a side of 2
        // holds only four. The fourth and fifth animals start a second row at z = 2.
        var animals = Place(new SquareFormation(5, 2), 5);
        Assert.Equal(new[] { (0f, 0f, 0f), (2f, 0f, 0f), (4f, 0f, 0f), (0f, 0f, 2f), (2f, 0f, 2f) }, animals.Select(Pos));
    }

    [Fact]
    public async Task CirclePutsEachAnimalOnItsOwnPointWithinRange()
    {
        // Circle placement is random, so the checks run 20 times. Each run needs y = 0, every
        // point within 10 times Scale of the origin, and 25 distinct positions.
        for (int run = 0; run < 20; ++run)
        {
            var formation = new CircleFormation(25, 10);
            var animals = Place(formation, 25);
            float range = 10 * formation.Scale;
            foreach (var animal in animals)
            {
                Vector3 p = animal.position;
                Assert.Equal(0f, p.y);
                Assert.True(p.x * p.x + p.z * p.z <= range * range, $"({p.x}, {p.z}) is outside the range");
            }
            Assert.Equal(25, animals.Select(Pos).Distinct().Count());
        }

        // Radius 0 runs on a worker task with a 5 second limit, so a placement that never finishes
        // fails the test instead of hanging it. All four animals must end up at the origin.
        var atCentre = Task.Run(() => Place(new CircleFormation(4, 0), 4));
        Assert.Same(atCentre, await Task.WhenAny(atCentre, Task.Delay(5000)));
        Assert.All(await atCentre, animal => Assert.Equal((0f, 0f, 0f), Pos(animal)));
    }

    [Fact]
    public void CustomPlacesAnimalsOnTheGivenPoints()
    {
        var points = new List<Vector3> { new Vector3(1, 2, 3), new Vector3(-4, 0, 5) };
        var animals = Place(new CustomFormation(points), 2);
        Assert.Equal(new[] { (1f, 2f, 3f), (-4f, 0f, 5f) }, animals.Select(Pos));
    }

    [Fact]
    public void CustomRefusesNoPointsAndIndicesOutsideThem()
    {
        Assert.Throws<ArgumentNullException>(() => new CustomFormation(null));
        var formation = new CustomFormation(new List<Vector3> { new Vector3(1, 0, 0) });
        // With one point, index 1 is past the end and must throw.
        Assert.Throws<ArgumentOutOfRangeException>(() => formation.Apply(new Transform(), 1));
    }

    [Fact]
    public void NoFormationReportsCountButMovesNothing()
    {
        var formation = new NoFormation(3);
        var animals = Animals(3);
        // Animal 1 is moved first, so the test can see that NoFormation leaves an existing
        // position alone.
        animals[1].position = new Vector3(7, 0, 7);
        new FormationController(formation, animals).Reset();
        Assert.Equal(3, formation.Count);
        Assert.Equal(new[] { (0f, 0f, 0f), (7f, 0f, 7f), (0f, 0f, 0f) }, animals.Select(Pos));
    }

    [Fact]
    public void RebuildTakesOnlyAFormationOfTheSameCount()
    {
        var animals = Animals(2);
        var controller = new FormationController(new RowFormation(2, 1), animals);
        var column = new ColumnFormation(2, 1);

        Assert.True(controller.Rebuild(column));
        // A row of three does not match the two animals, so Rebuild returns false and the column
        // stays the formation.
        Assert.False(controller.Rebuild(new RowFormation(3, 1)));
        Assert.Same(column, controller.Formation);
        controller.Reset();
        Assert.Equal(new[] { (0f, 0f, 0f), (0f, 0f, 1f) }, animals.Select(Pos));
    }

    [Fact]
    public void PinnedAnimalStaysUntilCleared()
    {
        var animals = Animals(2);
        var controller = new FormationController(new RowFormation(2, 1), animals);

        // Pinning moves the animal at once, before any Reset. The next Reset keeps it there while
        // animal 0 still gets its row place.
        controller.SetCustomPosition(animals[1], new Vector3(5, 5, 5));
        Assert.Equal((5f, 5f, 5f), Pos(animals[1]));
        controller.Reset();
        Assert.Equal(new[] { (0f, 0f, 0f), (5f, 5f, 5f) }, animals.Select(Pos));

        controller.ClearCustomPosition();
        controller.Reset();
        Assert.Equal((1f, 0f, 0f), Pos(animals[1]));
    }

    [Fact]
    public void ScaleMultipliesPlacementsWithoutRecalc()
    {
        var animals = Animals(25);
        var formation = new CircleFormation(25, 10);
        var controller = new FormationController(formation, animals);
        controller.Reset();
        // The positions at scale 1 are doubled and saved. Since the circle is random, matching
        // them after Scale = 2 shows that Reset reuses the stored points and does not draw new
        // ones.
        var before = animals.Select(a => a.position * 2).Select(p => (p.x, p.y, p.z)).ToList();

        formation.Scale = 2;
        controller.Reset();
        Assert.Equal(before, animals.Select(Pos));
    }

    [Fact]
    public void ResetPlacesOnlyIndicesInBothTheTransformsAndTheFormation()
    {
        var animals = Animals(3);
        animals[2].position = new Vector3(9, 9, 9);
        // Three transforms but a row of two, so only indices 0 and 1 move and index 2 keeps (9, 9,
        // 9).
        new FormationController(new RowFormation(2, 1), animals).Reset();
        Assert.Equal(new[] { (0f, 0f, 0f), (1f, 0f, 0f), (9f, 9f, 9f) }, animals.Select(Pos));

        // In the reverse case, a row of three over two transforms places just those two without
        // throwing.
        var fewer = Place(new RowFormation(3, 1), 2);
        Assert.Equal(new[] { (0f, 0f, 0f), (1f, 0f, 0f) }, fewer.Select(Pos));
    }
}
