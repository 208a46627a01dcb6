// The engine's part, run as a console program: loads the game's scene, runs its frames, and delivers each
// line of standard input as a tap on the tutorial's click area, as Unity's event system would.
using System;
using UnityEngine;

Root root = Scene.Load();
Scene.RunFrames(3);
Print("opening");
for (int tap = 1; Console.ReadLine() != null; tap++)
{
    if (!Scene.Tap())
    {
        Console.WriteLine($"tap {tap}: no click area shows, so nothing takes the tap");
        continue;
    }
    Scene.WalkToTarget(root);
    Print($"tap {tap}");
}

void Print(string heading)
{
    NewHelp help = NewHelp.instace;
    Console.WriteLine($"{heading}: player at {root.ccPlayerTransform.position}, target {root.player.targetpos}, saved progress {UserData.GetIsNewHelp()}");
    Console.WriteLine($"  mask alpha {help.ccleft_MaskImage.color.a:0.####}, click area {Shown(help.ccCanClickImage)}, finger {Shown(help.ccfinger)}");
}

string Shown(GameObject go) => go.activeSelf ? $"shown at {(Vector2)go.transform.localPosition} on the canvas" : "hidden";
