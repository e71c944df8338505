#!/usr/bin/env bash
# Stand-in for the smart-card/USB-token drivers and the tokens themselves (a device, not rebuilt):
# SoftHSM2 plays the token. This lays out, in the folder it is given, a Windows machine with the
# drivers installed: SysWOW64/dkck201.dll (iKey2032) and SysWOW64/LANSAZO_USBKEY.dll, and an
# eToken.dll beside the in-process server registered for the ctbccryptoapi CLSID (in Mono's
# registry). Every driver file is a copy of libsofthsm2.so. TW gets one initialised token, CN two;
# user PIN 1234567890, SO PIN the admin PIN that ManageView sends, and one RSA key pair with its
# certificate. SoftHSM always adds one blank token after them.
# Usage: eval "$(bash stubs/token/layout.sh FOLDER [TW|CN])"   (prints the environment to export)
set -euo pipefail
dir=$(mkdir -p "$1" && cd "$1" && pwd)
country=$(echo "${2:-TW}" | tr a-z A-Z)
lib=$(ls /usr/lib/softhsm/libsofthsm2.so /usr/lib/*/softhsm/libsofthsm2.so 2>/dev/null | head -n 1)
[ -n "$lib" ] || { echo "layout: libsofthsm2.so not found (apt-get install softhsm2)" >&2; exit 1; }
so_pin=ADMIN_PIN_PLACEHOLDER
user_pin=1234567890

rm -rf "$dir/SysWOW64" "$dir/ctbc" "$dir/tokens" "$dir/registry" "$dir/work"
mkdir -p "$dir/SysWOW64" "$dir/ctbc" "$dir/tokens" "$dir/work"
cp "$lib" "$dir/SysWOW64/dkck201.dll"
cp "$lib" "$dir/SysWOW64/LANSAZO_USBKEY.dll"
cp "$lib" "$dir/ctbc/eToken.dll"
cp "$lib" "$dir/ctbc/ctbccryptoapi.dll"

clsid="$dir/registry/ClassesRoot/clsid/{f6565d26-e8d9-54ac-8b5c-17c2def4c30a}"
mkdir -p "$clsid/inprocserver32"
printf '<values>\n<value name=""\ntype="string">ctbccryptoapi</value>\n</values>\n' > "$clsid/values.xml"
printf '<values>\n<value name=""\ntype="string">%s</value>\n</values>\n' "$dir/ctbc/ctbccryptoapi.dll" > "$clsid/inprocserver32/values.xml"

cat > "$dir/softhsm2.conf" <<CONF
directories.tokendir = $dir/tokens/
objectstore.backend = file
log.level = ERROR
slots.removable = false
CONF
export SOFTHSM2_CONF="$dir/softhsm2.conf"

count=1; [ "$country" = CN ] && count=2
for i in $(seq 1 "$count"); do
  softhsm2-util --init-token --free --label "Token$i" --so-pin "$so_pin" --pin "$user_pin" >/dev/null
  openssl req -x509 -newkey rsa:2048 -nodes -days 365 -subj "/CN=Token$i User" \
    -keyout "$dir/work/key$i.pem" -out "$dir/work/cert$i.pem" 2>/dev/null
  openssl pkcs8 -topk8 -nocrypt -in "$dir/work/key$i.pem" -out "$dir/work/key$i.p8"
  openssl x509 -in "$dir/work/cert$i.pem" -outform DER -out "$dir/work/cert$i.der"
  softhsm2-util --import "$dir/work/key$i.p8" --token "Token$i" --label "Container$i" --id 0$i \
    --pin "$user_pin" >/dev/null
  pkcs11-tool --module "$lib" --token-label "Token$i" --login --pin "$user_pin" \
    --write-object "$dir/work/cert$i.der" --type cert --id 0$i --label "Container$i" >/dev/null
done

echo "export SOFTHSM2_CONF='$dir/softhsm2.conf'"
echo "export WINDIR='$dir'"
echo "export MONO_REGISTRY_PATH='$dir/registry'"
