// Stand-in for Aspose.Words (a paid-licence package): only the OutlineLevel type that
// Cylerel.Models.Models.ParagraphInfo declares a property of. Nothing of it is called.
namespace Aspose.Words
{
    public enum OutlineLevel
    {
        Level1,
        Level2,
        Level3,
        Level4,
        Level5,
        Level6,
        Level7,
        Level8,
        Level9,
        BodyText
    }
}
