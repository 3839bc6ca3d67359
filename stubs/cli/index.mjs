// Stand-in for the bundled CLI.
// Reports its endpoint (RELAY_URL, or TB_SETTINGS) and its arguments, answers each line read from
// stdin, and ends at end of input, or with code N at a line "exit N".
import { createInterface } from 'node:readline';

const endpoint = process.env.RELAY_URL ? `RELAY_URL=${process.env.RELAY_URL}`
  : process.env.TB_SETTINGS ? `TB_SETTINGS=${process.env.TB_SETTINGS}` : 'no endpoint';
console.log(`cli: ${endpoint}`);
console.log(`args: ${JSON.stringify(process.argv.slice(2))}`);
const lines = createInterface({ input: process.stdin });
lines.on('line', (line) => {
  const exit = /^exit (\d+)$/.exec(line.trim());
  if (exit) process.exit(Number(exit[1]));
  console.log(`answer: ${line}`);
});
