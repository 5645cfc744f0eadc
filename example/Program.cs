// The host's part, in place of a Unity scene and the engine's loop: builds the scene in code with the
// scripts of src/, then plays it from standard input, one move a line: `tilt steps`.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Invariant culture lets float.TryParse read "0.075" with a dot whatever the host locale is, and
// makes the printed numbers use dots too.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// The prefabs are made with new GameObject rather than Engine.Add, so they stay out of
// Engine.objects and serve only as templates to copy.
var mark = new GameObject("Mark", 0, 0, new Rigidbody2D(), new goDownAndTerminate());
var car = Engine.Add("Player", 0, -5, new Rigidbody2D(), new SpriteRenderer(), new Collider2D(), new TiltMove(), new generateWheelMarks { prefab = mark });
// Three road tiles sit 8 apart, at y 0, 8 and 16.
for (int y = 0; y <= 16; y += 8) Engine.Add("Road", 0, y, new Rigidbody2D(), new autoScrollRepeat());
var obstacle = new GameObject("Obstacle", 0, 0, new Rigidbody2D(), new Collider2D(), new goDownAndTerminate { isFragile = true });
var booster = new GameObject("Booster", 0, 0, new Rigidbody2D(), new Collider2D(), new goDownAndTerminate());
var rival = new GameObject("Opponent", 0, 0, new Rigidbody2D(), new SpriteRenderer(), new Collider2D(), new Opponent());
Engine.Add("Untagged", 0, 0, new spawn { prefab1 = obstacle, prefab2 = booster, cooldown = 60 });
// Both slots hold the same prefab, so this spawner only ever drops opponents.
Engine.Add("Untagged", 0, 0, new spawn { prefab1 = rival, prefab2 = rival, cooldown = 150 });
var label = Engine.Add("Untagged", 0, 0, new Text(), new ShowScore()).GetComponent<Text>();

string line;
while ((line = Console.ReadLine()) != null)
{
    var move = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A malformed line prints usage and runs no steps.
    if (move.Length != 2 || !float.TryParse(move[0], out var tilt) || !int.TryParse(move[1], out var steps))
    {
        Console.WriteLine("usage: tilt steps, e.g. 0.075 50");
        continue;
    }
    Input.acceleration = new Vector3(tilt, 0, 0);
    for (int i = 0; i < steps; i++) Engine.Step();
    var tags = string.Join(", ", Engine.objects.GroupBy(o => o.tag).Select(g => $"{g.Key} {g.Count()}"));
    Console.WriteLine($"score {label.text}, alive {TiltMove.alive}, x {car.transform.position.x:0.00}, " +
        $"lean {car.transform.rotation.z:0.000}, scroll {TiltMove.scroll}, backward {TiltMove.backward}; {tags}");
}
