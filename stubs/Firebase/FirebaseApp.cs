// Stand-in for the Firebase SDK core: the app object, which needs no set-up here.
namespace Firebase
{
    public sealed class FirebaseApp
    {
    }
}
