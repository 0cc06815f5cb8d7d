// Does the engine's part: sets the fields as the inspector would, sends messages, moves the clocks.
using System;
using UnityEngine;

// args[0] to args[3] are parsed as floats and throw on text that isn't a number; the curve runs
// straight from 0 to 1.
var bat = new Bat { startAngle = float.Parse(args[0]), endAngle = float.Parse(args[1]), buntAngle = float.Parse(args[2]), swingTime = float.Parse(args[3]), angleCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f) };
bat.SendMessage("Awake");
// args[4] must name Left, Right or Both exactly, or Enum.Parse throws.
bat.SetHandedness(Enum.Parse<EHandedness>(args[4]));
bat.InitPosition();
for (int frame = 1; frame <= bat.swingTime * 60f + 2f; frame++)
{
    Time.time = frame / 60f;
    // The swing starts on the first frame, so its start time is 1/60 s, not 0.
    if (frame == 1)
        bat.StartSwing();
    bat.SendMessage("Update");
    Console.WriteLine($"{Time.time:0.000} s: {bat.CurrentAngle():0.##}");
}
Console.WriteLine($"(1, 0, 0) at the start: {bat.GetMatrixForTime(0f).MultiplyPoint3x4(new Vector3(1f, 0f, 0f))}");
Console.WriteLine($"normal at the end: {bat.GetNormalAngle(bat.endAngle)}");
bat.StartBunt();
Console.WriteLine($"bunt: {bat.CurrentAngle()} for {bat.Duration} s");

// Image effects count as supported unless a sixth argument says false.
SystemInfo.supportsImageEffects = args.Length < 6 || bool.Parse(args[5]);
var blur = new ShadowBlur();
blur.SendMessage("Start");
var destination = new RenderTexture();
// Start may already have turned the effect off, and then no frame is drawn and the output shows
// none.
if (blur.enabled)
    blur.SendMessage("OnRenderImage", new RenderTexture(), destination);
Console.WriteLine($"blur enabled: {blur.enabled}, frame drawn with: {destination.material?.shader.name ?? "none"}");
Material material = blur.myMaterial;
blur.SendMessage("OnDisable");
Console.WriteLine($"new material after OnDisable: {blur.myMaterial != material}");
