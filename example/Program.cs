/*
 * Runs a short demo of the controller: it builds four transforms, lays them out with a row
 * formation, then tries to swap in a square of four and a column of five, and finally pins one
 * animal before a last Reset. After each step Print writes every animal's position.
 */
using System;
using System.Collections.Generic;
using AnimalEditor.Population;
using Formation;
using UnityEngine;

// Does the engine's part: makes the animals' transforms and places them with a FormationController.
public static class Program
{
    public static void Main()
    {
        var animals = new List<Transform>();
        for (int i = 0; i < 4; ++i)
        {
            animals.Add(new Transform());
        }

        var controller = new FormationController(new RowFormation(4, 2), animals);
        controller.Reset();
        Print("Row of 4, span 2", animals);

        bool taken = controller.Rebuild(new SquareFormation(4, 3));
        controller.Reset();
        Print("Rebuild with a square of 4: " + (taken ? "taken" : "refused"), animals);

        // The column holds five while there are only four animals, so the printed "taken" or
        // "refused" shows how Rebuild treats a count mismatch.
        taken = controller.Rebuild(new ColumnFormation(5, 1));
        controller.Reset();
        Print("Rebuild with a column of 5: " + (taken ? "taken" : "refused"), animals);

        controller.SetCustomPosition(animals[0], new Vector3(-5, 0, -5));
        controller.Reset();
        Print("Animal 0 pinned at (-5, 0, -5), then Reset", animals);
    }

    static void Print(string step, List<Transform> animals)
    {
        Console.WriteLine(step);
        for (int i = 0; i < animals.Count; ++i)
        {
            Vector3 p = animals[i].position;
            Console.WriteLine($"  animal {i}: ({p.x}, {p.y}, {p.z})");
        }
    }
}
