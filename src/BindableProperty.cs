/*
 * Stores one value and hands each assignment to OnPropertyChanged right after storing it; reads
 * never notify, and with no subscribers a set only stores.
 */
using System;

/// <summary>
/// 可绑定的属性：每次给value赋值，即使值没有变化，也会通知所有订阅者
/// </summary>
public class BindableProperty<T>
{
    private T _value;
    public event Action<T> OnPropertyChanged;

    public T value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
            if (OnPropertyChanged != null)
            {
                OnPropertyChanged(_value);
            }
        }
    }
}
