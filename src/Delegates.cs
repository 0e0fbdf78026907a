/// <summary>
/// Callback signatures: the shake variants map timer, duration, repeat count, start and strength to
/// one Color, float or Vector3, and TimerFunction maps value, duration, start and delta to a float.
/// </summary>
public delegate UnityEngine.Color ShakeFunctionC(float timer, float duration, int repeat, UnityEngine.Color start, UnityEngine.Color strength);

public delegate float ShakeFunctionF(float timer, float duration, int repeat, float start, float strength);

public delegate UnityEngine.Vector3 ShakeFunctionV(float timer, float duration, int repeat, UnityEngine.Vector3 start, UnityEngine.Vector3 strength);

public delegate float TimerFunction(float value, float duration, float start, float delta);
