#!/usr/bin/env python3
"""Stand-in for the sign-in and licence service that Cloud_Helper calls (URL_Cloud, set by TAGGY_URL_CLOUD).

It answers the four calls in the form that the client reads and, standing in for a licence server,
always refuses: no sign-in, licence or key is ever granted.
Usage: cloud_server.py [port]  (default 5080, on 127.0.0.1 only)
"""
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

RIFIUTO = "Accesso negato: il servizio di licenza non concede accessi su questa macchina"

RISPOSTE = {
    "/api/Taggy/LeggiTutto": (401, lambda r: {
        "Errore_Login": RIFIUTO, "Errore_Licenza": None, "Errore_Stampanti": None,
        "PasswordScaduta": False, "ScadenzaLicenza": "0001-01-01T00:00:00", "Elenco_Stampanti": None}),
    "/api/Taggy/aggiornaPassword": (401, lambda r: {"Errore": RIFIUTO}),
    "/api/Taggy/aggiornaStampanti": (401, lambda r: {"Errore": RIFIUTO}),
    "/api/Taggy/creaUtenteTrial": (403, lambda r: {
        "Errore": "Creazione account rifiutata per " + str(r.get("Utente")) + ": " + RIFIUTO,
        "Licenza": None, "Licenza_Scadenza": "0001-01-01T00:00:00"}),
}


class Gestore(BaseHTTPRequestHandler):
    def do_POST(self):
        corpo = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        try:
            richiesta = json.loads(corpo or b"{}")
        except ValueError:
            richiesta = {}
        stato, risposta = RISPOSTE.get(self.path, (404, lambda r: {"Errore": "Not found: " + self.path}))
        dati = json.dumps(risposta(richiesta)).encode()
        self.send_response(stato)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(dati)))
        self.end_headers()
        self.wfile.write(dati)


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 5080), Gestore).serve_forever()
