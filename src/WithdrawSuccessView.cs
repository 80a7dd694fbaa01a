/*
 * Declares an empty view type with no members or behaviour.
 */
using strange.extensions.mediation.impl;

public class WithdrawSuccessView : View
{
}
