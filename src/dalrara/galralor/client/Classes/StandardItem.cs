/*
 * Lists six items; Lung comes first, so it is the default value.
 */
namespace dalrara.galralor.client.Classes
{
    public enum StandardItem
    {
        Lung,
        M1000,
        M50,
        Jump,
        BodyUp,
        QianQu,
    }
}
