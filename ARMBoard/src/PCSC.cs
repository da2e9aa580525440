// The sources import this namespace but use nothing from it; declaring it lets them compile.
namespace PCSC { }
