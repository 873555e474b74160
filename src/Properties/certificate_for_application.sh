#!/bin/sh
# Installs the web application's certificate carried beside this script.
CERT_FILE=
cd "$(dirname "$0")" || exit 1
sfcert webapp "$CERT_FILE" || exit 1
