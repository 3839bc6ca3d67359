// Stand-in for the bundled browser helper.
// With native-host it speaks browser native messaging on stdin/stdout (each message a 4-byte
// little-endian length and JSON) and answers each message it reads until end of input.
// Otherwise it reports its arguments, TB_BROWSER_NATIVE_EXE and how much stdin it got, and exits
// with the code N of an --exit=N argument.
const args = process.argv.slice(2);
if (args[0] === 'native-host') {
  let pending = Buffer.alloc(0);
  process.stdin.on('data', (chunk) => {
    pending = Buffer.concat([pending, chunk]);
    while (pending.length >= 4 && pending.length >= 4 + pending.readUInt32LE(0)) {
      const length = pending.readUInt32LE(0);
      const message = JSON.parse(pending.subarray(4, 4 + length).toString('utf8'));
      pending = pending.subarray(4 + length);
      const answer = Buffer.from(JSON.stringify({ received: message }), 'utf8');
      const header = Buffer.alloc(4);
      header.writeUInt32LE(answer.length, 0);
      process.stdout.write(Buffer.concat([header, answer]));
    }
  });
} else {
  let received = 0;
  process.stdin.on('data', (chunk) => { received += chunk.length; });
  process.stdin.on('end', () => {
    console.log(`args: ${JSON.stringify(args)}`);
    console.log(`TB_BROWSER_NATIVE_EXE: ${process.env.TB_BROWSER_NATIVE_EXE ?? ''}`);
    console.log(`stdin: ${received} bytes`);
    const exit = args.find((arg) => arg.startsWith('--exit='));
    process.exitCode = exit ? Number(exit.slice('--exit='.length)) : 0;
  });
}
