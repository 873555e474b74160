#!/bin/sh
# Installs the PKCS#12 server certificate of the scan service carried beside this script.
PFX=
PASS=
cd "$(dirname "$0")" || exit 1
sfcert scanservice "$PFX" "$PASS" || exit 1
