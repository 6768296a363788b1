// The start: plays Unity's part for the menu scene. It builds the scene, loads it (Awake, Start),
// then takes clicks from standard input, one a line ("CurrentPanel 3", "TimePlaneSelect",
// "DisableAudioButton off", "BaclgroundColor 0.1 0.2 0.3 1", "frame 0.1"), and at the end of
// the input prints the scene's state.
using System;

MenuScene scene = new MenuScene();
scene.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
	if (line.Trim().Length > 0)
	{
		scene.Click(line);
	}
}
Console.Write(scene.State());
