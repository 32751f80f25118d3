/*
 * Groups the game's shared values as bindable properties. Each starts at its type's default (0,
 * false or a zero vector) until first assigned. Writers assign value, and readers subscribe to
 * OnPropertyChanged. Subscribing delivers nothing at once; a subscriber first hears of a value at
 * the next assignment.
 */
using UnityEngine;

/// <summary>
/// 游戏数据：每一项赋值时都会通知订阅者
/// </summary>
public class GameData
{
    public BindableProperty<int> blood = new BindableProperty<int>();
    public BindableProperty<int> score = new BindableProperty<int>();
    public BindableProperty<int> maxScore = new BindableProperty<int>();
    public BindableProperty<int> coin = new BindableProperty<int>();
    public BindableProperty<int> gunDamage = new BindableProperty<int>();
    public BindableProperty<int> doubleGun = new BindableProperty<int>();
    public BindableProperty<int> doubleGunDamage = new BindableProperty<int>();
    public BindableProperty<int> sniper = new BindableProperty<int>();
    public BindableProperty<int> sniperDamage = new BindableProperty<int>();
    public BindableProperty<int> attackWeapon = new BindableProperty<int>();
    public BindableProperty<bool> isAttack = new BindableProperty<bool>();
    public BindableProperty<bool> isMovement = new BindableProperty<bool>();
    public BindableProperty<Vector2> view = new BindableProperty<Vector2>();
    public BindableProperty<Vector2> movement = new BindableProperty<Vector2>();
}
