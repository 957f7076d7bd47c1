// Stand-ins for the InControl, I2 Localization and Standard Assets car namespaces, which scripts name in
// their usings and don't use.
namespace InControl {
}

namespace I2.Loc {
}

namespace UnityStandardAssets.Vehicles.Car {
}
