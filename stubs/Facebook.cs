// Stand-in for the Facebook SDK, whose namespace Save.cs imports and does not use: an empty namespace.
namespace Facebook
{
}
