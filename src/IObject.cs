/*
 * Contract for disposable objects that can also be reset through a parameterless Reset method.
 */
using System;

public interface IObject: IDisposable
{
    void Reset();
}
