#!/usr/bin/env bash
# Makes the Android resource ids of an app's Resources/ folder with aapt (R.java) and writes them
# as the C# partial class Resource: aapt-resource.sh <resources folder> <output folder>
set -euo pipefail
res=$1 out=$2
mkdir -p "$out/gen"
# aapt reads only the package from this manifest; the app's own manifest is Properties/AndroidManifest.xml.
printf '<manifest package="fenbeto.mobile.droid"><application/></manifest>\n' > "$out/AndroidManifest.xml"
aapt package -f -m -J "$out/gen" -M "$out/AndroidManifest.xml" -S "$res"
{
  echo "namespace FenbeTo.Mobile.Droid"
  echo "{"
  sed -n '/public final class R {/,$p' "$out/gen/fenbeto/mobile/droid/R.java" |
    sed -e 's/public final class R {/public partial class Resource {/' \
        -e 's/public static final class \(.\)/public partial class \U\1/' \
        -e 's/public static final int /public const int /'
  echo "}"
} > "$out/Resource.aapt.cs"
