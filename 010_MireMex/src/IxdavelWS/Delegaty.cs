using System.CodeDom.Compiler;

namespace MireMex.IxdavelWS
{
    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void ZapytaniaCompletedEventHandler(object sender, ZapytaniaCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void getPackSizeCompletedEventHandler(object sender, getPackSizeCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void testLoginCompletedEventHandler(object sender, testLoginCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void testMdxSelectCompletedEventHandler(object sender, testMdxSelectCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void testUserNameCompletedEventHandler(object sender, testUserNameCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void testWorkbookLinkCompletedEventHandler(object sender, testWorkbookLinkCompletedEventArgs e);
}
