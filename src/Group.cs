/*
 * Holds one achievement page: its root object and, in matching row order, each row's slide tween,
 * star, coin object and background.
 */
using System;
using UnityEngine;

[Serializable]
public class Group
{
    public GameObject obj;

    public TweenPosition[] itemTP;

    public UISprite[] starSprite;

    public GameObject[] CoinObj;

    public UISprite[] bgSprite;
}
