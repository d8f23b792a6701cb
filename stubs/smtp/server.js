// SMTP stand-in for the mail server that MailHelper.SendMail talks to: a local SMTP server
// (npm's smtp-server) offering STARTTLS with smtp-server's own self-signed localhost certificate and
// AUTH PLAIN/LOGIN. Usage: node server.js PORT FOLDER [USER PASSWORD]. Listens on 127.0.0.1:PORT, accepts
// any login (or only USER/PASSWORD when given) and writes each message to FOLDER/<n>.eml, headed by an
// X-Envelope-To line with the envelope recipients (Bcc ones included). Prints "listening" once ready.
const { SMTPServer } = require('smtp-server');
const fs = require('fs');
const path = require('path');
const [port, folder, user, password] = process.argv.slice(2);
let count = 0;
const server = new SMTPServer({
  onAuth(auth, session, callback) {
    if (user && (auth.username !== user || auth.password !== password)) return callback(new Error('Invalid login'));
    callback(null, { user: auth.username });
  },
  onData(stream, session, callback) {
    const chunks = [];
    stream.on('data', c => chunks.push(c));
    stream.on('end', () => {
      const to = session.envelope.rcptTo.map(r => r.address).join(', ');
      fs.writeFileSync(path.join(folder, `${++count}.eml`), Buffer.concat([Buffer.from(`X-Envelope-To: ${to}\r\n`), ...chunks]));
      callback();
    });
  },
});
server.listen(Number(port), '127.0.0.1', () => console.log('listening'));
