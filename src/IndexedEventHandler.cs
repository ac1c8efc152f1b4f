/*
 * A BaseHandler whose action takes one int; it adds no members.
 */
using System;
using UnityEngine;

public class IndexedEventHandler : BaseHandler<Action<int>>
{
}
