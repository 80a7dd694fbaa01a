using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace RedArena {
/// <summary>
/// Currently empty with no members.
/// </summary>
public class BasedListItemView {
}
}
